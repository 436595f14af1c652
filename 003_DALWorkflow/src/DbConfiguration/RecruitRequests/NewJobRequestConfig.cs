/*
 * Maps WF_NewJobRequest to dbo.WF_NewJobRequest as a one-to-one extension of a master request. It
 * adds many-to-one lookups and its list of attached conditions.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewJobRequestConfig : IEntityTypeConfiguration<WF_NewJobRequest>
    {
        public void Configure(EntityTypeBuilder<WF_NewJobRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("WF_NewJobRequest", "dbo");
            // Section, level, grade and general type are plain lookups: each foreign key points at
            // one row, and the lookup entities get no collection back.
            builder.HasOne(e => e.SectionCodeNavigation).WithMany().HasForeignKey(e => e.SectionCode);
            builder.HasOne(e => e.LevelCodeNavigation).WithMany().HasForeignKey(e => e.LevelCode);
            builder.HasOne(e => e.EmployeeGradeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeGradeCode);
            builder.HasOne(e => e.GeneralTypeCodeNavigation).WithMany().HasForeignKey(e => e.GeneralTypeCode);
            // Condition rows join on MasterRequestCode, the first part of their composite key, so
            // a request's conditions are all the rows that share its code.
            builder.HasMany(e => e.NewJobRequestConditionNavigations).WithOne().HasForeignKey(e => e.MasterRequestCode);
        }
    }
}
