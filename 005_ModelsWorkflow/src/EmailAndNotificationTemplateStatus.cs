namespace Models.Workflow
{
    /// <summary>
    /// The state a request has reached, which picks the e-mail or notification template sent about it.
    /// </summary>
    public enum EmailAndNotificationTemplateStatus
    {
        ApprovedRequestStatus = 1,
        Resent = 2,
        Rejected = 3,
        Backwarded = 4,
        Finished = 5,
        ResentToStepsUser = 6,
    }
}
