using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PenaltyRequestConfig : IEntityTypeConfiguration<PenaltyRequest>
    {
        public void Configure(EntityTypeBuilder<PenaltyRequest> builder)
        {
            builder.HasKey(e => e.PenaltyRequestCode);

            builder.ToTable("WF_PenaltyRequest", "dbo");
        }
    }
}
