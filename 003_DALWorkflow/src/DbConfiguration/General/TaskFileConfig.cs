/*
 * Maps TaskFile to dbo.TaskFiles with TaskFileCode as primary key. No link to Task is declared
 * here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class TaskFileConfig : IEntityTypeConfiguration<TaskFile>
    {
        public void Configure(EntityTypeBuilder<TaskFile> builder)
        {
            builder.HasKey(e => e.TaskFileCode);

            builder.ToTable("TaskFiles", "dbo");
        }
    }
}
