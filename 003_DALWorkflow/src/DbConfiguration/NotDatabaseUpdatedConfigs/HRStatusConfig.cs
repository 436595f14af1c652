/*
 * Maps HRStatus to the singular table dbo.HRStatus with HRStatusCode as primary key. Every other
 * setting is left to conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.NotDatabaseUpdatedConfigs
{
    public class HRStatusConfig : IEntityTypeConfiguration<HRStatus>
    {
        public void Configure(EntityTypeBuilder<HRStatus> builder)
        {
            builder.HasKey(e => e.HRStatusCode);

            builder.ToTable("HRStatus", "dbo");
        }
    }
}
