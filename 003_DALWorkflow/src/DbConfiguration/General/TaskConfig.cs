using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    /// <summary>
    /// The entity is written qualified, as in WorkflowContext, so that System.Threading.Tasks.Task
    /// cannot be taken for it.
    /// </summary>
    public class TaskConfig : IEntityTypeConfiguration<Entities.General.Task>
    {
        public void Configure(EntityTypeBuilder<Entities.General.Task> builder)
        {
            builder.HasKey(e => e.TaskCode);

            builder.ToTable("Tasks", "dbo");
        }
    }
}
