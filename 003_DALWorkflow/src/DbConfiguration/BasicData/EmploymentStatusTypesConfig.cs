/*
 * Maps EmploymentStatusTypes to dbo.EmploymentStatusTypes, keyed by EmploymentStatusTypeCode, and
 * adds an owned Audit part.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class EmploymentStatusTypesConfig : IEntityTypeConfiguration<EmploymentStatusTypes>
    {
        public void Configure(EntityTypeBuilder<EmploymentStatusTypes> builder)
        {
            builder.HasKey(e => e.EmploymentStatusTypeCode);

            builder.ToTable("EmploymentStatusTypes", "dbo");

            // Audit is an owned type with no key of its own; its mapping comes from
            // CreateModifyConfig.Configure, which GeneralRequestTypeCategoryConfig also uses.
            builder.OwnsOne(e => e.Audit, CreateModifyConfig.Configure);
        }
    }
}
