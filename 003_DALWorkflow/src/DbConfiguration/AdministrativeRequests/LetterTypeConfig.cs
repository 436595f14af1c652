/*
 * Maps LetterType to dbo.letterTypes, keyed on letterTypeCode. Both names start in lower case and
 * are used exactly as written in generated SQL.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class LetterTypeConfig : IEntityTypeConfiguration<LetterType>
    {
        public void Configure(EntityTypeBuilder<LetterType> builder)
        {
            builder.HasKey(e => e.letterTypeCode);

            builder.ToTable("letterTypes", "dbo");
        }
    }
}
