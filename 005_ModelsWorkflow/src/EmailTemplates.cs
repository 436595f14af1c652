namespace Models.Workflow
{
    /// <summary>
    /// E-mail template types (EmailTemplates.TemplateTypeCode) of the overtime final approval: to
    /// the signer whose turn it is, and on approval and on refusal. The code does not give the
    /// numbers; they must match the production rows.
    /// </summary>
    public enum EmailTemplates
    {
        OvertimeFinalRequestSign = 47,
        OvertimeFinalRequestApproved = 48,
        OvertimeFinalRequestRefused = 49
    }
}
