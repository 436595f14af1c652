/*
 * Maps the PrefixTypes entity to the dbo.PrefixTypes table for Entity Framework Core, using
 * PrefixTypeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PrefixTypesConfig : IEntityTypeConfiguration<PrefixTypes>
    {
        public void Configure(EntityTypeBuilder<PrefixTypes> builder)
        {
            builder.HasKey(e => e.PrefixTypeCode);

            builder.ToTable("PrefixTypes", "dbo");
        }
    }
}
