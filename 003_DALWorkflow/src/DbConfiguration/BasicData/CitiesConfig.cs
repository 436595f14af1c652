/*
 * Maps Cities to dbo.Cities, keyed by CityCode, with no relationships set in this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class CitiesConfig : IEntityTypeConfiguration<Cities>
    {
        public void Configure(EntityTypeBuilder<Cities> builder)
        {
            builder.HasKey(e => e.CityCode);

            builder.ToTable("Cities", "dbo");
        }
    }
}
