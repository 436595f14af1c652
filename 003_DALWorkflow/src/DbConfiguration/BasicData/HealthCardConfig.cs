/*
 * Maps HealthCard to dbo.HealthCard, keyed by HealthCardCode alone; no navigations are declared in
 * this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class HealthCardConfig : IEntityTypeConfiguration<HealthCard>
    {
        public void Configure(EntityTypeBuilder<HealthCard> builder)
        {
            builder.HasKey(e => e.HealthCardCode);

            builder.ToTable("HealthCard", "dbo");
        }
    }
}
