/*
 * Maps MedicalInsuranceRequestFamilyMember to dbo.MedicalInsuranceRequestFamilyMembers with
 * MedicalInsuranceRequestFamilyMemberCode as its key. Any link back to the insurance request is
 * left to EF Core conventions, since none is declared.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class MedicalInsuranceRequestFamilyMemberConfig : IEntityTypeConfiguration<MedicalInsuranceRequestFamilyMember>
    {
        public void Configure(EntityTypeBuilder<MedicalInsuranceRequestFamilyMember> builder)
        {
            builder.HasKey(e => e.MedicalInsuranceRequestFamilyMemberCode);

            builder.ToTable("MedicalInsuranceRequestFamilyMembers", "dbo");
        }
    }
}
