/*
 * Maps MedicalInsuranceRequest to dbo.MedicalInsuranceRequests with its own
 * MedicalInsuranceRequestCode key, not a master request code, and declares no relationships to
 * family members or statuses.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class MedicalInsuranceRequestConfig : IEntityTypeConfiguration<MedicalInsuranceRequest>
    {
        public void Configure(EntityTypeBuilder<MedicalInsuranceRequest> builder)
        {
            builder.HasKey(e => e.MedicalInsuranceRequestCode);

            builder.ToTable("MedicalInsuranceRequests", "dbo");
        }
    }
}
