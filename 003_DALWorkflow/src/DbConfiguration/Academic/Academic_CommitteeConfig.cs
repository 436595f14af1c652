/*
 * Maps Academic_Committee to dbo.AcademicCommittees, keyed on CommitteeCode. EF Core would not
 * take a Code-suffixed property as the key by convention.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_CommitteeConfig : IEntityTypeConfiguration<Academic_Committee>
    {
        public void Configure(EntityTypeBuilder<Academic_Committee> builder)
        {
            builder.HasKey(e => e.CommitteeCode);

            builder.ToTable("AcademicCommittees", "dbo");
        }
    }
}
