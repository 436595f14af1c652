/*
 * Maps the FinancialPaymentHrRequestDetail entity for EF Core: FinancialPaymentHrRequestDetailCode
 * is its primary key and its rows live in dbo.FinancialPaymentHrRequestDetails, with no
 * relationships set up here.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class FinancialPaymentHrRequestDetailConfig : IEntityTypeConfiguration<FinancialPaymentHrRequestDetail>
    {
        public void Configure(EntityTypeBuilder<FinancialPaymentHrRequestDetail> builder)
        {
            builder.HasKey(e => e.FinancialPaymentHrRequestDetailCode);

            builder.ToTable("FinancialPaymentHrRequestDetails", "dbo");
        }
    }
}
