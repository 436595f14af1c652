using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class CasualRequestConfig : IEntityTypeConfiguration<WF_CasualRequest>
    {
        public void Configure(EntityTypeBuilder<WF_CasualRequest> builder)
        {
            builder.HasKey(e => e.CasualRequestCode);

            builder.ToTable("CasualRequests", "dbo");
        }
    }
}
