/*
 * Maps WF_Keeping to dbo.WfKeepings with KeepingCode as primary key. The table name uses the Wf
 * prefix rather than WF_.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class KeepingConfig : IEntityTypeConfiguration<WF_Keeping>
    {
        public void Configure(EntityTypeBuilder<WF_Keeping> builder)
        {
            builder.HasKey(e => e.KeepingCode);

            builder.ToTable("WfKeepings", "dbo");
        }
    }
}
