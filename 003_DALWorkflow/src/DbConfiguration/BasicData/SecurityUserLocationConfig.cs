/*
 * Maps SecurityUserLocation to dbo.SecurityUserLocations keyed by SecurityUserLocationCode, and
 * relates each location row to one security user through the SecurityUserCode foreign key, with no
 * inverse collection declared on the user.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class SecurityUserLocationConfig : IEntityTypeConfiguration<SecurityUserLocation>
    {
        public void Configure(EntityTypeBuilder<SecurityUserLocation> builder)
        {
            builder.HasKey(e => e.SecurityUserLocationCode);

            builder.ToTable("SecurityUserLocations", "dbo");

            builder.HasOne(e => e.SecurityUserCodeNavigation).WithMany().HasForeignKey(e => e.SecurityUserCode);
        }
    }
}
