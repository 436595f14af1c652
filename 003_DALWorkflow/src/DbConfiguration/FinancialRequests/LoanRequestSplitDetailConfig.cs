/*
 * Maps LoanRequestSplitDetail to dbo.WF_LoanRequestSplitDetail with LoanRequestSplitDetailCode as
 * its single-column key. Any link to a loan request is left to conventions or other configuration.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class LoanRequestSplitDetailConfig : IEntityTypeConfiguration<LoanRequestSplitDetail>
    {
        public void Configure(EntityTypeBuilder<LoanRequestSplitDetail> builder)
        {
            builder.HasKey(e => e.LoanRequestSplitDetailCode);

            builder.ToTable("WF_LoanRequestSplitDetail", "dbo");
        }
    }
}
