/*
 * Maps NotificationTemplate to dbo.NotificationTemplates with NotificationTemplateCode as primary
 * key. Every other setting is left to conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class NotificationTemplateConfig : IEntityTypeConfiguration<NotificationTemplate>
    {
        public void Configure(EntityTypeBuilder<NotificationTemplate> builder)
        {
            builder.HasKey(e => e.NotificationTemplateCode);

            builder.ToTable("NotificationTemplates", "dbo");
        }
    }
}
