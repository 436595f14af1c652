/*
 * Maps TimeSheetRequestDetail to dbo.WF_TimeSheetRequestDetail with TimeSheetRequestDetailCode as
 * key. No relationships are configured here, so EF Core conventions supply the rest.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class TimeSheetRequestDetailConfig : IEntityTypeConfiguration<TimeSheetRequestDetail>
    {
        public void Configure(EntityTypeBuilder<TimeSheetRequestDetail> builder)
        {
            builder.HasKey(e => e.TimeSheetRequestDetailCode);

            builder.ToTable("WF_TimeSheetRequestDetail", "dbo");
        }
    }
}
