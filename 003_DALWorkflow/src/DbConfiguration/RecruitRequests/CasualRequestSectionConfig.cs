/*
 * Maps WF_CasualRequestSection to dbo.WF_CasualRequestSection, keyed by CasualRequestSectionCode.
 * Its link to the owning casual request through CasualRequestCode is declared in
 * CasualRequestConfig.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class CasualRequestSectionConfig : IEntityTypeConfiguration<WF_CasualRequestSection>
    {
        public void Configure(EntityTypeBuilder<WF_CasualRequestSection> builder)
        {
            builder.HasKey(e => e.CasualRequestSectionCode);

            builder.ToTable("WF_CasualRequestSection", "dbo");
        }
    }
}
