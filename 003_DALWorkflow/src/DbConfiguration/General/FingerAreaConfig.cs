/*
 * Maps FingerArea to dbo.FingerAreas with FingerAreaCode as key. No relationships are configured
 * here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaConfig : IEntityTypeConfiguration<FingerArea>
    {
        public void Configure(EntityTypeBuilder<FingerArea> builder)
        {
            builder.HasKey(e => e.FingerAreaCode);

            builder.ToTable("FingerAreas", "dbo");
        }
    }
}
