/*
 * Maps Academic_ScientificActivity to the dbo.AcademicScientificActivities table and declares
 * ScientificActivityCode as its primary key, which convention would not infer from the name.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_ScientificActivityConfig : IEntityTypeConfiguration<Academic_ScientificActivity>
    {
        public void Configure(EntityTypeBuilder<Academic_ScientificActivity> builder)
        {
            builder.HasKey(e => e.ScientificActivityCode);

            builder.ToTable("AcademicScientificActivities", "dbo");
        }
    }
}
