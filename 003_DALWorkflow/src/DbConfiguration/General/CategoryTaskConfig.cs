/*
 * Maps CategoryTask to dbo.CategoryTasks with CategoryTaskCode as primary key. No relationships or
 * column rules are set here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CategoryTaskConfig : IEntityTypeConfiguration<CategoryTask>
    {
        public void Configure(EntityTypeBuilder<CategoryTask> builder)
        {
            builder.HasKey(e => e.CategoryTaskCode);

            builder.ToTable("CategoryTasks", "dbo");
        }
    }
}
