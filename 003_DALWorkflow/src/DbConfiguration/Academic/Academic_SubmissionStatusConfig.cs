/*
 * Maps Academic_SubmissionStatus to dbo.AcademicSubmissionStatuses with SubmissionStatusCode as
 * the primary key. Without ToTable, the table name would default from the DbSet or class name.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_SubmissionStatusConfig : IEntityTypeConfiguration<Academic_SubmissionStatus>
    {
        public void Configure(EntityTypeBuilder<Academic_SubmissionStatus> builder)
        {
            builder.HasKey(e => e.SubmissionStatusCode);

            builder.ToTable("AcademicSubmissionStatuses", "dbo");
        }
    }
}
