namespace DAL.Workflow.Entities
{
    /// <summary>
    /// An e-mail template: the subject, the Razor body and the plain-text message (WhatsApp) of one template code (EmailTemplateCodes) for one employee level (none: every level).
    /// </summary>
    public class EmailTemplate
    {
        public int EmailTemplateCode { get; set; }
        public int TemplateTypeCode { get; set; }
        public int? LevelCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageTemplate { get; set; }
        public byte? SubjectAppendCode { get; set; }
        public int EmailTemplateId { get; set; }
    }
}
