/*
 * Maps Org5 to table dbo.Org5 with Org5Code as its primary key. Every other setting is left to
 * conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class Org5Config : IEntityTypeConfiguration<Org5>
    {
        public void Configure(EntityTypeBuilder<Org5> builder)
        {
            builder.HasKey(e => e.Org5Code);

            builder.ToTable("Org5", "dbo");
        }
    }
}
