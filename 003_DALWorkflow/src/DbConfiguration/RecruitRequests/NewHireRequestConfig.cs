/*
 * Maps WF_NewHireRequest to dbo.WF_NewHireRequest with NewHireRequestCode as its primary key. Its
 * conditions, files and signatures are mapped by sibling configurations.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewHireRequestConfig : IEntityTypeConfiguration<WF_NewHireRequest>
    {
        public void Configure(EntityTypeBuilder<WF_NewHireRequest> builder)
        {
            builder.HasKey(e => e.NewHireRequestCode);

            builder.ToTable("WF_NewHireRequest", "dbo");
        }
    }
}
