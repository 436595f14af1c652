/*
 * Maps FingerAreaProject to dbo.FingerAreaProjects keyed by FingerAreaProjectCode. No
 * relationships are configured in this class.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaProjectConfig : IEntityTypeConfiguration<FingerAreaProject>
    {
        public void Configure(EntityTypeBuilder<FingerAreaProject> builder)
        {
            builder.HasKey(e => e.FingerAreaProjectCode);

            builder.ToTable("FingerAreaProjects", "dbo");
        }
    }
}
