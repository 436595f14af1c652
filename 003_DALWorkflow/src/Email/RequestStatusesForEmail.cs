namespace DAL.Workflow.Email
{
    /// <summary>
    /// The template status (EmailAndNotificationTemplateStatus) that a request's mail is sent
    /// with: a new request's, or that of a modified one sent again.
    /// </summary>
    public enum RequestStatusesForEmail
    {
        Added = 1,
        Modified = 2
    }
}
