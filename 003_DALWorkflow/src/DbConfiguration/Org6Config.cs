/*
 * Maps Org6 to table dbo.Org6 with Org6Code as its primary key. Every other setting is left to
 * conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class Org6Config : IEntityTypeConfiguration<Org6>
    {
        public void Configure(EntityTypeBuilder<Org6> builder)
        {
            builder.HasKey(e => e.Org6Code);

            builder.ToTable("Org6", "dbo");
        }
    }
}
