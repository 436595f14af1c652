/*
 * Maps Academic_ProfDevCommunityService to dbo.AcademicProfessionalDevelopmentCommunityServices.
 * The table spells out "ProfessionalDevelopment" where the class abbreviates it, so ToTable is
 * required, and the key is ProfDevCommunityServiceCode.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_ProfDevCommunityServiceConfig : IEntityTypeConfiguration<Academic_ProfDevCommunityService>
    {
        public void Configure(EntityTypeBuilder<Academic_ProfDevCommunityService> builder)
        {
            builder.HasKey(e => e.ProfDevCommunityServiceCode);

            builder.ToTable("AcademicProfessionalDevelopmentCommunityServices", "dbo");
        }
    }
}
