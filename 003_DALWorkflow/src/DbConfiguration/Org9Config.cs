/*
 * Maps the Org9 entity to the dbo.Org9 table for Entity Framework Core, with Org9Code as its
 * single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class Org9Config : IEntityTypeConfiguration<Org9>
    {
        public void Configure(EntityTypeBuilder<Org9> builder)
        {
            builder.HasKey(e => e.Org9Code);

            builder.ToTable("Org9", "dbo");
        }
    }
}
