/*
 * Maps AirTicketForEveryYear to dbo.AirTicketForEveryYear, keyed by AirTicketForEveryYearCode
 * alone; no relationships are declared in this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class AirTicketForEveryYearConfig : IEntityTypeConfiguration<AirTicketForEveryYear>
    {
        public void Configure(EntityTypeBuilder<AirTicketForEveryYear> builder)
        {
            builder.HasKey(e => e.AirTicketForEveryYearCode);

            builder.ToTable("AirTicketForEveryYear", "dbo");
        }
    }
}
