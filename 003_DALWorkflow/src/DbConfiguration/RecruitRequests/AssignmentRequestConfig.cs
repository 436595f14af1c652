using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class AssignmentRequestConfig : IEntityTypeConfiguration<AssignmentRequest>
    {
        public void Configure(EntityTypeBuilder<AssignmentRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("WF_AssignmentRequests", "dbo");
        }
    }
}
