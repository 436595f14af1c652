/*
 * Maps the GeneralTypes entity, a plural type name, to dbo.GeneralTypes with GeneralTypeCode as
 * primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class GeneralTypeConfig : IEntityTypeConfiguration<GeneralTypes>
    {
        public void Configure(EntityTypeBuilder<GeneralTypes> builder)
        {
            builder.HasKey(e => e.GeneralTypeCode);

            builder.ToTable("GeneralTypes", "dbo");
        }
    }
}
