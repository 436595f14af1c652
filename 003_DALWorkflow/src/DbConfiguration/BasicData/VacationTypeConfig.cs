/*
 * Maps the VacationType entity to the dbo.VacationTypes table for Entity Framework Core, using
 * VacationCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class VacationTypeConfig : IEntityTypeConfiguration<VacationType>
    {
        public void Configure(EntityTypeBuilder<VacationType> builder)
        {
            builder.HasKey(e => e.VacationCode);

            builder.ToTable("VacationTypes", "dbo");
        }
    }
}
