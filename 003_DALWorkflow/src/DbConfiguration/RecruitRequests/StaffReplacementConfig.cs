/*
 * Maps WF_StaffReplacement to dbo.StaffReplacements with StaffReplacementCode as primary key, so
 * Entity Framework Core identifies and updates replacement rows by that code.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class StaffReplacementConfig : IEntityTypeConfiguration<WF_StaffReplacement>
    {
        public void Configure(EntityTypeBuilder<WF_StaffReplacement> builder)
        {
            builder.HasKey(e => e.StaffReplacementCode);

            builder.ToTable("StaffReplacements", "dbo");
        }
    }
}
