/*
 * Maps the Org8 entity to the dbo.Org8 table for Entity Framework Core, with Org8Code as its
 * single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class Org8Config : IEntityTypeConfiguration<Org8>
    {
        public void Configure(EntityTypeBuilder<Org8> builder)
        {
            builder.HasKey(e => e.Org8Code);

            builder.ToTable("Org8", "dbo");
        }
    }
}
