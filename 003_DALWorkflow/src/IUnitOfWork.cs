/*
 * Gathers the workflow repositories behind one interface, so a caller takes each repository from
 * the same unit instead of building them separately. Staging goes through the repository
 * properties, and saving goes through Commit or CommitTransaction. Commit returns an int, while
 * CommitTransaction returns a list of AuditDataModel, the same element type LogSaveChangesData
 * accepts. That means the audit result of one save can be handed straight to logging. LogData is
 * the only settable member; every repository property is get-only.
 */
using Logging;
using System.Collections.Generic;
using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.IRepositories.TrainingCoursesRequests;
using DAL.Workflow.IRepositories.Helpdesk;

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of one request scope over one WorkflowContext; Commit saves what they staged.
    /// </summary>
    public interface IUnitOfWork
    {
        /// <summary>
        /// Basic-data and general lookup repositories, most of them a generic int-keyed repository
        /// plus a GetAll.
        /// </summary>
        ICircularsDecisionRepo CircularsDecisionRepo { get; }
        ICircularsDecisionTypeRepo CircularsDecisionTypeRepo { get; }
        IDocumentsTypesRepo DocumentsTypesRepo { get; }
        IEmployeeRuleFilterRepo EmployeeRuleFilterRepo { get; }
        IEmployeeRuleFilterDetailRepo EmployeeRuleFilterDetailRepo { get; }
        IEmploymentStatusTypesRepo EmploymentStatusTypesRepo { get; }
        IFinancialPaymentTypeRepo FinancialPaymentTypeRepo { get; }
        IFingerPrintTypeRepo FingerPrintTypeRepo { get; }
        IGeneralRequestTypeCategoryRepo GeneralRequestTypeCategoryRepo { get; }
        IGeneralRequestTypeRepo GeneralRequestTypeRepo { get; }
        IGeneralTypeRepo GeneralTypeRepo { get; }
        ILetterAuthorityRepo LetterAuthorityRepo { get; }
        ILetterTypeRepo LetterTypeRepo { get; }
        ILoanTypeRepo LoanTypeRepo { get; }
        IMaintenanceTypeRepo MaintenanceTypeRepo { get; }
        IOverTimeTypeRepo OverTimeTypeRepo { get; }
        /// <summary>
        /// Returns an int, unlike CommitTransaction, which returns the audit records.
        /// </summary>
        int Commit();
        /// <summary>
        /// Academic lookup repositories, reached through the same unit as the request repositories.
        /// </summary>
        IAcademicActivityTypeRepo AcademicActivityTypeRepo { get; }
        IAcademicAgencyNatureRepo AcademicAgencyNatureRepo { get; }
        IAcademicAgencyTypeRepo AcademicAgencyTypeRepo { get; }
        IAcademicAuthorOrderRepo AcademicAuthorOrderRepo { get; }
        IPositionTasksRepo PositionTasksRepo { get; }
        IWfCommenRepo WfCommenRepo { get; }
        /// <summary>
        /// Its single method takes its own connection strings and a request id defaulting to 0.
        /// </summary>
        ISyncWithPayRollRepo SyncWithPayRollRepo { get; }
        IAcademicAwardRepo AcademicAwardRepo { get; }
        IMaintenancesRequestRepo MaintenancesRequestRepo { get; }
        IMedicalInquiryRequestRepo MedicalInquiryRequestRepo { get; }
        IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo { get; }
        ICasualRequestRepo CasualRequestRepo { get; }
        /// <summary>
        /// One of the request repositories that extend IDisposable, as CasualRequestRepo's does
        /// too, though here it is reached through this unit.
        /// </summary>
        IPenaltyRequestRepo PenaltyRequestRepo { get; }
        IChangeDayOffRequestRepo ChangeDayOffRequestRepo { get; }
        IConfigParametersRepo ConfigParametersRepo { get; }
        ISecurityUserRepo SecurityUserRepo { get; }
        ITrackRepo TrackRepo { get; }
        IEmployeeRepo EmployeeRepo { get; }
        IEmployeeDelegationRepo EmployeeDelegationRepo { get; }
        IMasterRequestRepo MasterRequestRepo { get; }
        ICurrenciesRateRepo CurrenciesRateRepo { get; }
        ITypeResidencyFeeRepo TypeResidencyFeeRepo { get; }
        IVacationTypeRepo VacationTypeRepo { get; }
        /// <summary>
        /// The only property with a setter, so a caller can replace it on the unit between
        /// operations.
        /// </summary>
        LogData LogData { get; set; }
        IWfEmployeeTrackRepo WfEmployeeTrackRepo { get; }
        IOverTimeRequestRepo OverTimeRequestRepo { get; }
        /// <summary>
        /// Takes a list of the same element type that CommitTransaction returns.
        /// </summary>
        void LogSaveChangesData(List<AuditDataModel> data);
        IHelpdeskRequestRepo HelpdeskRequestRepo { get; }
        ITrainingCourseRequestRepo TrainingCourseRequestRepo { get; }
        IHealthCertificateRequestRepo HealthCertificateRequestRepo { get; }
        IFinancialPaymentRequestRepo FinancialPaymentRequestRepo { get; }
        IFinancialPaymentHrRequestRepo FinancialPaymentHrRequestRepo { get; }
        IBackToWorkRequestRepo BackToWorkRequestRepo { get; }
        INewJobRequestRepo NewJobRequestRepo { get; }
        IBonusesRequestRepo BonusesRequestRepo { get; }
        IPrintBusinessCardRequestRepo PrintBusinessCardRequestRepo { get; }
        IGeneralRequestRepo GeneralRequestRepo { get; }
        IIntroductionletterRequestRepo IntroductionletterRequestRepo { get; }
        IChangeEmployeeDataRequestRepo ChangeEmployeeDataRequestRepo { get; }
        ISalaryAdvanceRequestRepo SalaryAdvanceRequestRepo { get; }
        IFollowRequestRepo FollowRequestRepo { get; }
        ITransferRequestFromDepartmentRepo TransferRequestFromDepartmentRepo { get; }
        IBranchMasterRequestRepo BranchMasterRequestRepo { get; }
        IRequestTypeRepo RequestTypeRepo { get; }
        ISecurityGroupRepo SecurityGroupRepo { get; }
        IResidenceRequestRepo ResidenceRequestRepo { get; }
        IResidenceTypeRepo ResidenceTypeRepo { get; }
        IHealthCardRepo HealthCardRepo { get; }
        IHealthCertificateTypeRepo HealthCertificateTypeRepo { get; }
        IEmployeeDelegationRequestRepo EmployeeDelegationRequestRepo { get; }
        IOtherEmployeeTrackRepo OtherEmployeeTrackRepo { get; }
        IPermissionRequestRepo PermissionRequestRepo { get; }
        IPermissionRequestSignatureRepo PermissionRequestSignatureRepo { get; }
        ITimePermissionsTypeRepo TimePermissionsTypeRepo { get; }
        ICombinedVacationRequestRepo CombinedVacationRequestRepo { get; }
        ICompensationDayOfRequestRepo CompensationDayOfRequestRepo { get; }
        IMissionPlaceRepo MissionPlaceRepo { get; }
        /// <summary>
        /// Returns the audit records as a list rather than a count.
        /// </summary>
        List<AuditDataModel> CommitTransaction();
        /// <summary>
        /// Signature-step repositories for several request kinds, each with only a few narrow
        /// queries.
        /// </summary>
        ICombinedVacationsRequestSignatureRepo CombinedVacationsRequestSignatureRepo { get; }
        IResignationRequestRepo ResignationRequestRepo { get; }
        IResignationRequestSignatureRepo ResignationRequestSignatureRepo { get; }
        IDisclaimerRequestSignatureRepo DisclaimerRequestSignatureRepo { get; }
        IReplacementOrganizationStructureRepo ReplacementOrganizationStructureRepo { get; }
    }
}
