using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ResidenceRequestConfig : IEntityTypeConfiguration<ResidenceRequest>
    {
        public void Configure(EntityTypeBuilder<ResidenceRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("ResidenceRequests", "dbo");
            builder.HasOne(e => e.ResidenceTypeCodeNavigation).WithMany().HasForeignKey(e => e.ResidenceTypeCode);
        }
    }
}
