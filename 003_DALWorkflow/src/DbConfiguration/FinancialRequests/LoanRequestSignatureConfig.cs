/*
 * Maps LoanRequestSignature to dbo.LoanRequestSignatures, keyed by LoanRequestSignatureId. No
 * relationship or value-generation setting is made here, so EF Core conventions govern both.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class LoanRequestSignatureConfig : IEntityTypeConfiguration<LoanRequestSignature>
    {
        public void Configure(EntityTypeBuilder<LoanRequestSignature> builder)
        {
            builder.HasKey(e => e.LoanRequestSignatureId);

            builder.ToTable("LoanRequestSignatures", "dbo");
        }
    }
}
