namespace Models.Workflow
{
    /// <summary>
    /// E-mail templates (EmailTemplateCode) by the event they tell of.
    /// </summary>
    public enum EmailTemplateCodes
    {
        PermissionSubmitted = 1,
        PermissionRequestDelete = 2,
        CancelRequest = 3,
        Requests = 4
    }
}
