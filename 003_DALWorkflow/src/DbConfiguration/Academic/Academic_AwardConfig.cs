using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_AwardConfig : IEntityTypeConfiguration<Academic_Award>
    {
        public void Configure(EntityTypeBuilder<Academic_Award> builder)
        {
            builder.HasKey(e => e.AwardCode);

            builder.ToTable("AcademicAwards", "dbo");
        }
    }
}
