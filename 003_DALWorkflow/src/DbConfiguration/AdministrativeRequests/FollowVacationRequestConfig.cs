/*
 * Maps FollowVacationRequest to dbo.FollowVacationRequest with FollowVacationRequestCode as its
 * primary key, following the same singular table naming as FollowResignationRequest.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class FollowVacationRequestConfig : IEntityTypeConfiguration<FollowVacationRequest>
    {
        public void Configure(EntityTypeBuilder<FollowVacationRequest> builder)
        {
            builder.HasKey(e => e.FollowVacationRequestCode);

            builder.ToTable("FollowVacationRequest", "dbo");
        }
    }
}
