/*
 * Maps ReplacementOrganizationStructure to dbo.WF_ReplacementOrganizationStructures, keyed by
 * ReplacementOrganizationStructureCode. The class sits in the General namespace while the entity
 * comes from AdministrativeRequests.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class ReplacementOrganizationStructureConfig : IEntityTypeConfiguration<ReplacementOrganizationStructure>
    {
        public void Configure(EntityTypeBuilder<ReplacementOrganizationStructure> builder)
        {
            builder.HasKey(e => e.ReplacementOrganizationStructureCode);

            builder.ToTable("WF_ReplacementOrganizationStructures", "dbo");
        }
    }
}
