/*
 * Maps GeneralRequestTypeCategory to dbo.GeneralRequestTypeCategories, keyed by
 * GeneralRequestTypeCategoryCode, and adds an owned Audit part.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class GeneralRequestTypeCategoryConfig : IEntityTypeConfiguration<GeneralRequestTypeCategory>
    {
        public void Configure(EntityTypeBuilder<GeneralRequestTypeCategory> builder)
        {
            builder.HasKey(e => e.GeneralRequestTypeCategoryCode);

            builder.ToTable("GeneralRequestTypeCategories", "dbo");

            // The Audit mapping comes from the same CreateModifyConfig.Configure callback that
            // EmploymentStatusTypesConfig uses.
            builder.OwnsOne(e => e.Audit, CreateModifyConfig.Configure);
        }
    }
}
