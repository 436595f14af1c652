using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfMasterRequestConfig : IEntityTypeConfiguration<WfMasterRequest>
    {
        public void Configure(EntityTypeBuilder<WfMasterRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);

            builder.ToTable("WF_MasterRequests", "dbo");

            builder.HasOne(e => e.ParentRequestNavigation).WithMany().HasForeignKey(e => e.ParentRequest);
            builder.HasOne(e => e.AcademicAward).WithOne().HasForeignKey<Entities.Academic.Academic_Award>(e => e.MasterRequestCode);
            builder.HasOne(e => e.MaintenancesRequestNavigations).WithOne().HasForeignKey<Entities.AdministrativeRequests.MaintenancesRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.MedicalInquiryRequest).WithOne().HasForeignKey<Entities.AdministrativeRequests.MedicalInquiryRequest>(e => e.MasterRequestCode);
            builder.HasMany(e => e.WfMasterRequestsSignatures).WithOne().HasForeignKey(e => e.MasterRequestCode);
        }
    }
}
