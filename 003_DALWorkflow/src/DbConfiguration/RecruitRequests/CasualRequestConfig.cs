/*
 * Maps WF_CasualRequest to dbo.CasualRequests and wires up its related rows. The approval
 * statuses, the creator and HR approver users, the currency and the track are many-to-one
 * references with no inverse collections. Signatures and sections belong to the request through
 * CasualRequestCode.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class CasualRequestConfig : IEntityTypeConfiguration<WF_CasualRequest>
    {
        public void Configure(EntityTypeBuilder<WF_CasualRequest> builder)
        {
            builder.HasKey(e => e.CasualRequestCode);

            builder.ToTable("CasualRequests", "dbo");

            builder.HasOne(e => e.DepartmentApprovalStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.HRApprovalStatus).WithMany().HasForeignKey(e => e.HRApproval);
            builder.HasOne(e => e.CreatorUser).WithMany().HasForeignKey(e => e.CreatedBy);
            builder.HasOne(e => e.HRApprovalUser).WithMany().HasForeignKey(e => e.HRApprovalUserCode);
            // Self-reference: CancelRequestNumber holds the code of another casual request, and
            // that request's WF_CasualRequest1 collection lists every request that points at it.
            builder.HasOne(e => e.WF_CasualRequest2).WithMany(p => p.WF_CasualRequest1).HasForeignKey(e => e.CancelRequestNumber);
            builder.HasOne(e => e.Currencies).WithMany().HasForeignKey(e => e.CurrencyCode);
            builder.HasOne(e => e.WF_Track).WithMany().HasForeignKey(e => e.TrackCode);
            // Signatures get a back-navigation to their request. Sections, on the next line, have
            // none, so they can be reached only from the request side.
            builder.HasMany(e => e.WF_CasualRequestSignature).WithOne(p => p.WF_CasualRequest).HasForeignKey(p => p.CasualRequestCode);
            builder.HasMany(e => e.WF_CasualRequestSection).WithOne().HasForeignKey(p => p.CasualRequestCode);
        }
    }
}
