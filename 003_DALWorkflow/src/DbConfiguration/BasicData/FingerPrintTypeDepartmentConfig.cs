/*
 * Maps FingerPrintTypeDepartment to dbo.FingerPrintTypeDepartments. Because the key is composite,
 * a given type and department pair can appear only once, and FingerPrintTypeConfig declares the
 * relationship from the type side.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class FingerPrintTypeDepartmentConfig : IEntityTypeConfiguration<FingerPrintTypeDepartment>
    {
        public void Configure(EntityTypeBuilder<FingerPrintTypeDepartment> builder)
        {
            // A link row between a finger print type and a department.
            builder.HasKey(e => new { e.FingerPrintTypeCode, e.DepartmentCode });

            builder.ToTable("FingerPrintTypeDepartments", "dbo");
        }
    }
}
