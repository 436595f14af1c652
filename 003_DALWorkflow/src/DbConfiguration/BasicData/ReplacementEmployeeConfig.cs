/*
 * Maps the ReplacementEmployee entity to the dbo.ReplacementEmployees table for Entity Framework
 * Core, using ReplacementEmployeeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class ReplacementEmployeeConfig : IEntityTypeConfiguration<ReplacementEmployee>
    {
        public void Configure(EntityTypeBuilder<ReplacementEmployee> builder)
        {
            builder.HasKey(e => e.ReplacementEmployeeCode);

            builder.ToTable("ReplacementEmployees", "dbo");
        }
    }
}
