/*
 * Maps RecruitJob to the singular-named table dbo.RecruitJob, with RecruitJobCode as the primary
 * key that Entity Framework Core uses to identify rows.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class RecruitJobConfig : IEntityTypeConfiguration<RecruitJob>
    {
        public void Configure(EntityTypeBuilder<RecruitJob> builder)
        {
            builder.HasKey(e => e.RecruitJobCode);

            builder.ToTable("RecruitJob", "dbo");
        }
    }
}
