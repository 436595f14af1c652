namespace Models.Workflow
{
    /// <summary>
    /// A push notification as a template builds it: title and rendered body in English and Arabic.
    /// </summary>
    public class MobileNotificationTemplateDto
    {
        public int NotificationTemplateCode { get; set; }
        public string Title { get; set; }
        public string Arabic_Title { get; set; }
        public string Body { get; set; }
        public string Arabic_Body { get; set; }
    }
}
