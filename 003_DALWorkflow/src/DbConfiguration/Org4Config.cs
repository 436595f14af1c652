/*
 * Maps Org4 to table dbo.Org4 with Org4Code as its primary key. Every other setting is left to
 * conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class Org4Config : IEntityTypeConfiguration<Org4>
    {
        public void Configure(EntityTypeBuilder<Org4> builder)
        {
            builder.HasKey(e => e.Org4Code);

            builder.ToTable("Org4", "dbo");
        }
    }
}
