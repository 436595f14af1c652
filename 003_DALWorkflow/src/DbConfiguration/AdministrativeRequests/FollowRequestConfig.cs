/*
 * Maps FollowRequest to dbo.FollowRequests, using FollowRequestCode as the primary key, which EF
 * Core would not infer from the property name.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class FollowRequestConfig : IEntityTypeConfiguration<FollowRequest>
    {
        public void Configure(EntityTypeBuilder<FollowRequest> builder)
        {
            builder.HasKey(e => e.FollowRequestCode);

            builder.ToTable("FollowRequests", "dbo");
        }
    }
}
