/*
 * Maps JobOfferRequest to dbo.JobOfferRequests with JobOfferRequestCode as the primary key. This
 * class configures no relationships and no key-generation settings.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class JobOfferRequestConfig : IEntityTypeConfiguration<JobOfferRequest>
    {
        public void Configure(EntityTypeBuilder<JobOfferRequest> builder)
        {
            builder.HasKey(e => e.JobOfferRequestCode);

            builder.ToTable("JobOfferRequests", "dbo");
        }
    }
}
