/*
 * Maps the Airlines entity to dbo.Airlines, using AirlineCode as its primary key; the key name is
 * singular, unlike the type and the table.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirlineConfig : IEntityTypeConfiguration<Airlines>
    {
        public void Configure(EntityTypeBuilder<Airlines> builder)
        {
            builder.HasKey(e => e.AirlineCode);

            builder.ToTable("Airlines", "dbo");
        }
    }
}
