using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    /// <summary>
    /// A table of the ERP (the payroll sync reads it too): kept out of the workflow's migrations.
    /// </summary>
    public class ShiftsTypeConfig : IEntityTypeConfiguration<ShiftsType>
    {
        public void Configure(EntityTypeBuilder<ShiftsType> builder)
        {
            builder.HasKey(e => e.ShiftCode);
            builder.Property(e => e.ShiftCode).ValueGeneratedNever();

            builder.ToTable("ShiftsTypes", "dbo", t => t.ExcludeFromMigrations());
        }
    }
}
