/*
 * Maps Closing to dbo.Closing with a composite key of Pyear and Period, so each year and period
 * pair identifies exactly one row.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class ClosingConfig : IEntityTypeConfiguration<Closing>
    {
        public void Configure(EntityTypeBuilder<Closing> builder)
        {
            builder.HasKey(e => new { e.Pyear, e.Period });

            builder.ToTable("Closing", "dbo");
        }
    }
}
