/*
 * Maps Org7 to table dbo.Org7 with Org7Code as its primary key. Every other setting is left to
 * conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class Org7Config : IEntityTypeConfiguration<Org7>
    {
        public void Configure(EntityTypeBuilder<Org7> builder)
        {
            builder.HasKey(e => e.Org7Code);

            builder.ToTable("Org7", "dbo");
        }
    }
}
