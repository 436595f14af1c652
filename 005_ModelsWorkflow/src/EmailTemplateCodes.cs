namespace Models.Workflow
{
    /// <summary>
    /// The mail templates that the request services send, by code.
    /// </summary>
    public enum EmailTemplateCodes
    {
        OverTimeRequest = 3,
        CancelAdministrativeRequest = 60
    }
}
