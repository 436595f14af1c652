using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class HealthCertificateRequestConfig : IEntityTypeConfiguration<HealthCertificateRequest>
    {
        public void Configure(EntityTypeBuilder<HealthCertificateRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("WF_HealthCertificateRequests", "dbo");
            builder.HasOne(e => e.HealthCertificateTypeCodeNavigation).WithMany().HasForeignKey(e => e.HealthCertificateTypeCode);
        }
    }
}
