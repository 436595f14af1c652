/*
 * Maps the CompensationAllowanceLevels entity to dbo.CompensationAllowanceLevels, keyed by
 * CompensationAllowanceLevelCode; no relationships or renamed columns are configured in this
 * class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class CompensationAllowanceLevelConfig : IEntityTypeConfiguration<CompensationAllowanceLevels>
    {
        public void Configure(EntityTypeBuilder<CompensationAllowanceLevels> builder)
        {
            builder.HasKey(e => e.CompensationAllowanceLevelCode);

            builder.ToTable("CompensationAllowanceLevels", "dbo");
        }
    }
}
