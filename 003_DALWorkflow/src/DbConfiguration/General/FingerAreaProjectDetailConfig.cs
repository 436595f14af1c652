/*
 * Maps FingerAreaProjectDetail to dbo.FingerAreaProjectDetails with FingerAreaProjectDetailCode as
 * key. No link to FingerAreaProject is declared here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaProjectDetailConfig : IEntityTypeConfiguration<FingerAreaProjectDetail>
    {
        public void Configure(EntityTypeBuilder<FingerAreaProjectDetail> builder)
        {
            builder.HasKey(e => e.FingerAreaProjectDetailCode);

            builder.ToTable("FingerAreaProjectDetails", "dbo");
        }
    }
}
