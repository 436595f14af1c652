/*
 * Maps WF_HireCandidateRequest to dbo.HireCandidateRequests, keyed by HireCandidateRequestCode.
 * Unlike the request types keyed by MasterRequestCode, this one carries its own independent key.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class HireCandidateRequestConfig : IEntityTypeConfiguration<WF_HireCandidateRequest>
    {
        public void Configure(EntityTypeBuilder<WF_HireCandidateRequest> builder)
        {
            builder.HasKey(e => e.HireCandidateRequestCode);

            builder.ToTable("HireCandidateRequests", "dbo");
        }
    }
}
