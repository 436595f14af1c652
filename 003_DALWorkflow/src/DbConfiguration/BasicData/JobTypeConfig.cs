/*
 * Sets dbo.JobTypes as the table for these rows and makes JobTypeCode their only identity.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    /// <summary>
    /// Maps Rec_JobType, the type of WorkflowContext.JobTypes.
    /// </summary>
    public class JobTypeConfig : IEntityTypeConfiguration<Rec_JobType>
    {
        public void Configure(EntityTypeBuilder<Rec_JobType> builder)
        {
            // With a single-column key, EF Core cannot track two instances that share the same
            // JobTypeCode.
            builder.HasKey(e => e.JobTypeCode);

            builder.ToTable("JobTypes", "dbo");
        }
    }
}
