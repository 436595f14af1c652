using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of one request scope over one WorkflowContext; Commit saves what they staged.
    /// </summary>
    public interface IUnitOfWork
    {
        int Commit();
        IAcademicAwardRepo AcademicAwardRepo { get; }
        IMaintenancesRequestRepo MaintenancesRequestRepo { get; }
        IMedicalInquiryRequestRepo MedicalInquiryRequestRepo { get; }
        IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo { get; }
        ICasualRequestRepo CasualRequestRepo { get; }
    }
}
