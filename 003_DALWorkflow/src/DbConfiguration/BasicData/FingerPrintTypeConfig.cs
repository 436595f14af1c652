/*
 * Maps FingerPrintType to dbo.FingerPrintTypes, keyed by FingerPrintTypeCode, and gives each type
 * a collection of department link rows.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class FingerPrintTypeConfig : IEntityTypeConfiguration<FingerPrintType>
    {
        public void Configure(EntityTypeBuilder<FingerPrintType> builder)
        {
            builder.HasKey(e => e.FingerPrintTypeCode);

            builder.ToTable("FingerPrintTypes", "dbo");

            // Each link row finds its type through FingerPrintTypeCode, which is also part of that
            // row's composite key.
            builder.HasMany(e => e.FingerPrintTypeDepartmentNavigation).WithOne().HasForeignKey(e => e.FingerPrintTypeCode);
        }
    }
}
