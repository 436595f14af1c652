/*
 * Maps NewSectionDepartRequest to dbo.NewSectionDepartRequests with NewSectionDepartRequestCode as
 * its own primary key, matching ChangeSectionDepartRequest's mapping and configuring no
 * relationships.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class NewSectionDepartRequestConfig : IEntityTypeConfiguration<NewSectionDepartRequest>
    {
        public void Configure(EntityTypeBuilder<NewSectionDepartRequest> builder)
        {
            builder.HasKey(e => e.NewSectionDepartRequestCode);

            builder.ToTable("NewSectionDepartRequests", "dbo");
        }
    }
}
