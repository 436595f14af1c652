/*
 * Maps EmailNotificationLog, taken from the root entities namespace, to dbo.EmailNotificationLog,
 * keyed by EmailNotificationLogCode, with no relationships.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class EmailNotificationLogConfig : IEntityTypeConfiguration<EmailNotificationLog>
    {
        public void Configure(EntityTypeBuilder<EmailNotificationLog> builder)
        {
            builder.HasKey(e => e.EmailNotificationLogCode);

            builder.ToTable("EmailNotificationLog", "dbo");
        }
    }
}
