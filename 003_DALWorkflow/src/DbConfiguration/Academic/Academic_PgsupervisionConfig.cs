/*
 * Maps Academic_Pgsupervision to dbo.AcademicPgsupervisions. HasKey sets PgsupervisionCode as the
 * primary key, which is not a name EF Core picks by convention.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_PgsupervisionConfig : IEntityTypeConfiguration<Academic_Pgsupervision>
    {
        public void Configure(EntityTypeBuilder<Academic_Pgsupervision> builder)
        {
            builder.HasKey(e => e.PgsupervisionCode);

            builder.ToTable("AcademicPgsupervisions", "dbo");
        }
    }
}
