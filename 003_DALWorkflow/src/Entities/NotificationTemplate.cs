namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A mobile notification template: the title and Razor body, in English and Arabic, of one notification type (NotificationTemplateCodes) for one request type.
    /// </summary>
    public class NotificationTemplate
    {
        public int NotificationTemplateCode { get; set; }
        public int NotificationTypeCode { get; set; }
        public int RequestTypeCode { get; set; }
        public string Title { get; set; }
        public string Arabic_Title { get; set; }
        public string Body { get; set; }
        public string Arabic_Body { get; set; }
    }
}
