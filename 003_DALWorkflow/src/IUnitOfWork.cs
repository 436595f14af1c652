using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of one request scope over one WorkflowContext; Commit saves what they staged.
    /// </summary>
    public interface IUnitOfWork
    {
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
        int Commit();
    }
}
