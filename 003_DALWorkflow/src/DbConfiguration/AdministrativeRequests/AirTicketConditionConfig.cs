/*
 * Maps AirTicketCondition to the singular-named dbo.AirTicketCondition table and sets
 * AirTicketConditionCode as its key, so neither one depends on EF Core naming conventions.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirTicketConditionConfig : IEntityTypeConfiguration<AirTicketCondition>
    {
        public void Configure(EntityTypeBuilder<AirTicketCondition> builder)
        {
            builder.HasKey(e => e.AirTicketConditionCode);

            builder.ToTable("AirTicketCondition", "dbo");
        }
    }
}
