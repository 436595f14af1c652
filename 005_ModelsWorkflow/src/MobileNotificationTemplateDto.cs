namespace Models.Workflow
{
    /// <summary>
    /// A mobile notification template, rendered for one request.
    /// </summary>
    public class MobileNotificationTemplateDto
    {
        public string Title { get; set; }
        public string Arabic_Title { get; set; }
        public string Body { get; set; }
        public string Arabic_Body { get; set; }
    }
}
