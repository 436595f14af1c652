/*
 * Maps FingerAreaEmployee to dbo.FingerAreaEmployees with FingerAreaEmployeeCode as key. No
 * foreign keys are declared in this class.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaEmployeeConfig : IEntityTypeConfiguration<FingerAreaEmployee>
    {
        public void Configure(EntityTypeBuilder<FingerAreaEmployee> builder)
        {
            builder.HasKey(e => e.FingerAreaEmployeeCode);

            builder.ToTable("FingerAreaEmployees", "dbo");
        }
    }
}
