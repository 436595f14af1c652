using DAL.Workflow.DbConfiguration;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// An e-mail template (Razor) for one event (EmailTemplateCode), for employees of one level or,
    /// with no LevelCode, for all.
    /// </summary>
    [EntityTypeConfiguration(typeof(EmailTemplateConfig))]
    public class EmailTemplate
    {
        public int EmailTemplateId { get; set; }
        public int EmailTemplateCode { get; set; }
        public int? LevelCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageTemplate { get; set; }
        public byte? SubjectAppendCode { get; set; }
    }
}
