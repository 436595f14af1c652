/*
 * Maps FactorType to dbo.FactorTypes with FactorTypeCode as its key, with no relationships
 * declared in this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class FactorTypeConfig : IEntityTypeConfiguration<FactorType>
    {
        public void Configure(EntityTypeBuilder<FactorType> builder)
        {
            builder.HasKey(e => e.FactorTypeCode);

            builder.ToTable("FactorTypes", "dbo");
        }
    }
}
