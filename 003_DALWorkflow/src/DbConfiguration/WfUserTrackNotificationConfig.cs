/*
 * Maps WfUserTrackNotification to dbo.WfUserTrackNotifications with UserTrackNotificationCode as
 * primary key; only the key and table name are configured.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfUserTrackNotificationConfig : IEntityTypeConfiguration<WfUserTrackNotification>
    {
        public void Configure(EntityTypeBuilder<WfUserTrackNotification> builder)
        {
            builder.HasKey(e => e.UserTrackNotificationCode);

            builder.ToTable("WfUserTrackNotifications", "dbo");
        }
    }
}
