/*
 * Maps ForeignerUser to the singular table dbo.ForeignerUser with ForeignerUserCode as primary
 * key. Every other setting is left to conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class ForeignerUserConfig : IEntityTypeConfiguration<ForeignerUser>
    {
        public void Configure(EntityTypeBuilder<ForeignerUser> builder)
        {
            builder.HasKey(e => e.ForeignerUserCode);

            builder.ToTable("ForeignerUser", "dbo");
        }
    }
}
