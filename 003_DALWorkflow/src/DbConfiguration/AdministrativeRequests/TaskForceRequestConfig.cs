/*
 * Maps TaskForceRequest to dbo.TaskForceRequests, keyed by TaskForceRequestCode alone; no
 * relationships are declared in this class.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class TaskForceRequestConfig : IEntityTypeConfiguration<TaskForceRequest>
    {
        public void Configure(EntityTypeBuilder<TaskForceRequest> builder)
        {
            builder.HasKey(e => e.TaskForceRequestCode);

            builder.ToTable("TaskForceRequests", "dbo");
        }
    }
}
