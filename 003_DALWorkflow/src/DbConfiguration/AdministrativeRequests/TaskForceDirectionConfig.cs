/*
 * Maps TaskForceDirection to dbo.TaskForceDirections with TaskForceDirectionCode as its key; every
 * other property is mapped by EF Core convention.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class TaskForceDirectionConfig : IEntityTypeConfiguration<TaskForceDirection>
    {
        public void Configure(EntityTypeBuilder<TaskForceDirection> builder)
        {
            builder.HasKey(e => e.TaskForceDirectionCode);

            builder.ToTable("TaskForceDirections", "dbo");
        }
    }
}
