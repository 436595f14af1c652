/*
 * Maps WF_NewEmployeesRequestSignature to dbo.NewEmployeesRequestSignatures, keyed by
 * NewEmployeesRequestSignatureCode. No links are configured here, unlike the casual-request
 * signatures, whose user and status links are declared explicitly.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewEmployeesRequestSignatureConfig : IEntityTypeConfiguration<WF_NewEmployeesRequestSignature>
    {
        public void Configure(EntityTypeBuilder<WF_NewEmployeesRequestSignature> builder)
        {
            builder.HasKey(e => e.NewEmployeesRequestSignatureCode);

            builder.ToTable("NewEmployeesRequestSignatures", "dbo");
        }
    }
}
