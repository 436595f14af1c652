/*
 * Maps LoanRequest to dbo.WF_LoanRequest with LoanRequestId as key. No ValueGenerated setting is
 * given, unlike the configs keyed by MasterRequestCode, so EF Core conventions decide key
 * generation.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class LoanRequestConfig : IEntityTypeConfiguration<LoanRequest>
    {
        public void Configure(EntityTypeBuilder<LoanRequest> builder)
        {
            builder.HasKey(e => e.LoanRequestId);

            builder.ToTable("WF_LoanRequest", "dbo");
        }
    }
}
