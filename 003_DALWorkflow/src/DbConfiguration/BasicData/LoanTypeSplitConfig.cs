/*
 * Maps the LoanTypeSplit entity to the dbo.LoanTypeSplit table for Entity Framework Core, using
 * LoanTypeSplitCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class LoanTypeSplitConfig : IEntityTypeConfiguration<LoanTypeSplit>
    {
        public void Configure(EntityTypeBuilder<LoanTypeSplit> builder)
        {
            builder.HasKey(e => e.LoanTypeSplitCode);

            builder.ToTable("LoanTypeSplit", "dbo");
        }
    }
}
