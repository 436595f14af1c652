/*
 * Maps CompensationAllowanceType to dbo.WF_CompensationAllowanceTypes with
 * CompensationAllowanceTypeCode as its key; no navigations are declared in this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class CompensationAllowanceTypeConfig : IEntityTypeConfiguration<CompensationAllowanceType>
    {
        public void Configure(EntityTypeBuilder<CompensationAllowanceType> builder)
        {
            builder.HasKey(e => e.CompensationAllowanceTypeCode);

            builder.ToTable("WF_CompensationAllowanceTypes", "dbo");
        }
    }
}
