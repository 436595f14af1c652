/*
 * Maps WfMasterRequest, the hub row that many request types hang off, to dbo.WF_MasterRequests.
 * The configuration declares three kinds of links. First, one-to-one extensions, where a
 * type-specific entity's MasterRequestCode points back at the master row. Second, one-to-many
 * children such as signatures, files and training course requests, also joined on
 * MasterRequestCode. Third, many-to-one references for request type, employee, users, approval
 * status and track. None of the extension or child entities get an inverse navigation, so they are
 * reached from the master side.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfMasterRequestConfig : IEntityTypeConfiguration<WfMasterRequest>
    {
        public void Configure(EntityTypeBuilder<WfMasterRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);

            builder.ToTable("WF_MasterRequests", "dbo");

            // Self-reference: ParentRequest holds the code of another master request, reached
            // through ParentRequestNavigation, and one master row may be the parent of many.
            builder.HasOne(e => e.ParentRequestNavigation).WithMany().HasForeignKey(e => e.ParentRequest);
            // For one-to-one links, the generic HasForeignKey<T> names the dependent side. Here
            // the Academic_Award row holds MasterRequestCode, and Entity Framework Core allows at
            // most one such row per master request.
            builder.HasOne(e => e.AcademicAward).WithOne().HasForeignKey<Entities.Academic.Academic_Award>(e => e.MasterRequestCode);
            builder.HasOne(e => e.MaintenancesRequestNavigations).WithOne().HasForeignKey<Entities.AdministrativeRequests.MaintenancesRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.MedicalInquiryRequest).WithOne().HasForeignKey<Entities.AdministrativeRequests.MedicalInquiryRequest>(e => e.MasterRequestCode);
            // Signatures and files are ordinary collections: any number of rows may share one
            // MasterRequestCode.
            builder.HasMany(e => e.WfMasterRequestsSignatures).WithOne().HasForeignKey(e => e.MasterRequestCode);
            builder.HasOne(e => e.RequestTypeCodeNavigation).WithMany().HasForeignKey(e => e.RequestTypeCode);
            builder.HasMany(e => e.WfMasterRequestsFiles).WithOne().HasForeignKey(e => e.MasterRequestCode);
            builder.HasOne(e => e.HelpdeskRequestNavigation).WithOne().HasForeignKey<HelpdeskRequest>(e => e.MasterRequestCode);
            builder.HasMany(e => e.TrainingCourseRequestNavigation).WithOne().HasForeignKey(e => e.MasterRequestCode);
            builder.HasOne(e => e.HealthCertificateRequestNavigations).WithOne().HasForeignKey<Entities.AdministrativeRequests.HealthCertificateRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.FinancialPaymentHrRequestNavigations).WithOne().HasForeignKey<Entities.FinancialRequests.FinancialPaymentHrRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.FinancialPaymentRequestNavigations).WithOne().HasForeignKey<Entities.FinancialRequests.FinancialPaymentRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.PrintBusinessCardRequest).WithOne().HasForeignKey<Entities.AdministrativeRequests.PrintBusinessCardRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.GeneralsRequestNavigations).WithOne().HasForeignKey<Entities.AdministrativeRequests.GeneralsRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.IntroductionletterRequest).WithOne().HasForeignKey<Entities.AdministrativeRequests.IntroductionletterRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.ChangeEmployeeDataRequest).WithOne().HasForeignKey<Entities.AdministrativeRequests.ChangeEmployeeDataRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.BonusesRequestNavigations).WithOne().HasForeignKey<Entities.FinancialRequests.BonusesRequest>(e => e.MasterRequestCode);
            // TransferRequest, and WF_NewJobRequest two lines below, use MasterRequestCode as
            // their own primary key with value generation off. Each extension row must therefore
            // be saved with the code of an existing master request.
            builder.HasOne(e => e.TransferRequestNavigations).WithOne().HasForeignKey<Entities.RecruitRequests.TransferRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.BackToWorkRequest).WithOne().HasForeignKey<Entities.AdministrativeRequests.BackToWorkRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.NewJobRequestNavigations).WithOne().HasForeignKey<Entities.RecruitRequests.WF_NewJobRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.SalaryAdvanceRequestNavigations).WithOne().HasForeignKey<Entities.FinancialRequests.SalaryAdvanceRequest>(e => e.MasterRequestCode);
            // EmployeeCode, UserCode and CreatedBy are separate foreign keys, so each can point at
            // a different row.
            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeCode);
            builder.HasOne(e => e.UserCodeNavigation).WithMany().HasForeignKey(e => e.UserCode);
            builder.HasOne(e => e.CreatedByNavigation).WithMany().HasForeignKey(e => e.CreatedBy);
            // DepartmentApproval holds the key of a request status row, read through
            // WfRequestStatus.
            builder.HasOne(e => e.WfRequestStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.TrackCodeNavigation).WithMany().HasForeignKey(e => e.TrackCode);
            builder.HasOne(e => e.ResidenceRequestNavigations).WithOne().HasForeignKey<Entities.AdministrativeRequests.ResidenceRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.EmployeeDelegationRequestNavigations).WithOne().HasForeignKey<Entities.AdministrativeRequests.EmployeeDelegationRequest>(e => e.MasterRequestCode);
            builder.HasOne(e => e.WfRequestStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.CreatedByNavigation).WithMany().HasForeignKey(e => e.CreatedBy);
            builder.HasOne(e => e.TrackCodeNavigation).WithMany().HasForeignKey(e => e.TrackCode);
        }
    }
}
