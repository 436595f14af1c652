using DAL.Workflow.DbConfiguration;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A mobile notification template (Razor) for one event (NotificationTypeCode) of one request
    /// type.
    /// </summary>
    [EntityTypeConfiguration(typeof(MobileNotificationTemplateConfig))]
    public class MobileNotificationTemplate
    {
        public int MobileNotificationTemplateId { get; set; }
        public int NotificationTypeCode { get; set; }
        public int RequestTypeCode { get; set; }
        public string Title { get; set; }
        public string Arabic_Title { get; set; }
        public string Body { get; set; }
        public string Arabic_Body { get; set; }
    }
}
