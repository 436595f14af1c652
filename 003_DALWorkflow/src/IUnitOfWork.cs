using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of one request scope over one WorkflowContext; Commit saves what they staged.
    /// </summary>
    public interface IUnitOfWork
    {
        int Commit();
        IAcademicActivityTypeRepo AcademicActivityTypeRepo { get; }
        IAcademicAgencyNatureRepo AcademicAgencyNatureRepo { get; }
        IAcademicAgencyTypeRepo AcademicAgencyTypeRepo { get; }
        IAcademicAuthorOrderRepo AcademicAuthorOrderRepo { get; }
        IPositionTasksRepo PositionTasksRepo { get; }
        IWfCommenRepo WfCommenRepo { get; }
        ISyncWithPayRollRepo SyncWithPayRollRepo { get; }
        IAcademicAwardRepo AcademicAwardRepo { get; }
        IMaintenancesRequestRepo MaintenancesRequestRepo { get; }
        IMedicalInquiryRequestRepo MedicalInquiryRequestRepo { get; }
        IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo { get; }
        ICasualRequestRepo CasualRequestRepo { get; }
        IConfigParametersRepo ConfigParametersRepo { get; }
        ISecurityUserRepo SecurityUserRepo { get; }
        ITrackRepo TrackRepo { get; }
        IEmployeeRepo EmployeeRepo { get; }
        IEmployeeDelegationRepo EmployeeDelegationRepo { get; }
        IMasterRequestRepo MasterRequestRepo { get; }
        ICurrenciesRateRepo CurrenciesRateRepo { get; }
    }
}
