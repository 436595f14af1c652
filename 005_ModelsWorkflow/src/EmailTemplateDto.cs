namespace Models.Workflow
{
    /// <summary>
    /// An e-mail as a template builds it: the subject, the rendered body and the plain-text message that WhatsApp sends.
    /// </summary>
    public class EmailTemplateDto
    {
        public int EmailTemplateCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageTemplate { get; set; }
        public byte? SubjectAppendCode { get; set; }
    }
}
