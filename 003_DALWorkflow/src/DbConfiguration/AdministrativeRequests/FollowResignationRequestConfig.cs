/*
 * Maps FollowResignationRequest to the singular table dbo.FollowResignationRequest, keyed on
 * FollowResignationRequestCode, with no relationships configured beyond what EF Core conventions
 * find.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class FollowResignationRequestConfig : IEntityTypeConfiguration<FollowResignationRequest>
    {
        public void Configure(EntityTypeBuilder<FollowResignationRequest> builder)
        {
            builder.HasKey(e => e.FollowResignationRequestCode);

            builder.ToTable("FollowResignationRequest", "dbo");
        }
    }
}
