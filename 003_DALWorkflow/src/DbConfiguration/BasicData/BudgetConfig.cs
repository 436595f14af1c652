using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class BudgetConfig : IEntityTypeConfiguration<Budget>
    {
        public void Configure(EntityTypeBuilder<Budget> builder)
        {
            // One budget row per section and position; the payroll SQL finds a row by PositionCode and SectionCode.
            builder.HasKey(e => new { e.SectionCode, e.PositionCode });

            builder.ToTable("Budget", "dbo");
        }
    }
}
