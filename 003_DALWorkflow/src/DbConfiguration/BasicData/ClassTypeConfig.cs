/*
 * Maps ClassType to dbo.ClassTypes, keyed by ClassTypeCode alone; every other property is mapped
 * by EF Core convention.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class ClassTypeConfig : IEntityTypeConfiguration<ClassType>
    {
        public void Configure(EntityTypeBuilder<ClassType> builder)
        {
            builder.HasKey(e => e.ClassTypeCode);

            builder.ToTable("ClassTypes", "dbo");
        }
    }
}
