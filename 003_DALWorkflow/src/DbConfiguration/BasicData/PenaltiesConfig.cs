using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PenaltiesConfig : IEntityTypeConfiguration<Penalties>
    {
        public void Configure(EntityTypeBuilder<Penalties> builder)
        {
            // One row per payroll penalty, numbered by Serial (see the Penalties SQL in PenaltyRequestRepo and SyncWithPayRollRepo).
            builder.HasKey(e => e.Serial);

            builder.ToTable("Penalties", "dbo");
        }
    }
}
