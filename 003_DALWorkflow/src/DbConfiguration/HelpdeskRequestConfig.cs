using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class HelpdeskRequestConfig : IEntityTypeConfiguration<HelpdeskRequest>
    {
        public void Configure(EntityTypeBuilder<HelpdeskRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("WF_HelpdeskRequests", "dbo");
        }
    }
}
