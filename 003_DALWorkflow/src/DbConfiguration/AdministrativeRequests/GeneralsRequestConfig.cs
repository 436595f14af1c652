using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class GeneralsRequestConfig : IEntityTypeConfiguration<GeneralsRequest>
    {
        public void Configure(EntityTypeBuilder<GeneralsRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("GeneralsRequests", "dbo");
            builder.HasOne(e => e.GeneralRequestTypeCodeNavigation).WithMany().HasForeignKey(e => e.GeneralRequestTypeCode);
        }
    }
}
