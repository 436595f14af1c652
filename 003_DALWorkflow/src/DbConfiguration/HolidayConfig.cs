/*
 * Maps Holiday to dbo.Holidays with HolidayCode as primary key. Every other setting is left to
 * conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class HolidayConfig : IEntityTypeConfiguration<Holiday>
    {
        public void Configure(EntityTypeBuilder<Holiday> builder)
        {
            builder.HasKey(e => e.HolidayCode);

            builder.ToTable("Holidays", "dbo");
        }
    }
}
