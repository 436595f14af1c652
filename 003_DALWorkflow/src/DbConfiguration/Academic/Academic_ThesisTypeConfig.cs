/*
 * Maps Academic_ThesisType to dbo.AcademicThesisTypes, using ThesisTypeCode as the primary key
 * that identifies each tracked row and each row in generated SQL.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_ThesisTypeConfig : IEntityTypeConfiguration<Academic_ThesisType>
    {
        public void Configure(EntityTypeBuilder<Academic_ThesisType> builder)
        {
            builder.HasKey(e => e.ThesisTypeCode);

            builder.ToTable("AcademicThesisTypes", "dbo");
        }
    }
}
