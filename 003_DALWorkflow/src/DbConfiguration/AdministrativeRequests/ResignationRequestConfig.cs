/*
 * Maps ResignationRequest to dbo.WF_ResignationRequest for EF Core, keyed by
 * ResignationRequestCode. It renames two properties to their real column names and links the
 * request to its employee, reason, three approval statuses, creator and signature rows. EF Core
 * runs Configure once while it builds the model, after the class has been applied to the model
 * builder.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class ResignationRequestConfig : IEntityTypeConfiguration<ResignationRequest>
    {
        public void Configure(EntityTypeBuilder<ResignationRequest> builder)
        {
            builder.HasKey(e => e.ResignationRequestCode);

            builder.ToTable("WF_ResignationRequest", "dbo");

            // The property and column names differ here, so without these two mappings EF Core
            // would look for columns called ResignationReasonCode and HrapprovalDate and fail to
            // find them.
            builder.Property(e => e.ResignationReasonCode).HasColumnName("ResignationCode");
            builder.Property(e => e.HrapprovalDate).HasColumnName("HRApprovalDate");
            builder.HasOne(e => e.EmployeesCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeCode);
            builder.HasOne(e => e.ResignationReasonCodeNavigation).WithMany().HasForeignKey(e => e.ResignationReasonCode);
            builder.HasOne(e => e.DepartmentApprovalStatusNavigation).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.HRApprovalStatusNavigation).WithMany().HasForeignKey(e => e.HRApproval);
            builder.HasOne(e => e.DisclaimerDepartmentApprovalNavigation).WithMany().HasForeignKey(e => e.DisclaimerDepartmentApproval);
            builder.HasOne(e => e.CreatorUserNavigation).WithMany().HasForeignKey(e => e.CreatedBy);
            builder.HasMany(e => e.ResignationRequestSignatures).WithOne().HasForeignKey(e => e.ResignationRequestCode);
        }
    }
}
