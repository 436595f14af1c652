using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.Repositories.BasicData;

namespace DAL.Workflow
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly WorkflowContext _context;
        private ICircularsDecisionRepo _circularsDecisionRepo;
        private ICircularsDecisionTypeRepo _circularsDecisionTypeRepo;
        private IDocumentsTypesRepo _documentsTypesRepo;
        private IEmployeeRuleFilterRepo _employeeRuleFilterRepo;
        private IEmployeeRuleFilterDetailRepo _employeeRuleFilterDetailRepo;
        private IEmploymentStatusTypesRepo _employmentStatusTypesRepo;
        private IFinancialPaymentTypeRepo _financialPaymentTypeRepo;
        private IFingerPrintTypeRepo _fingerPrintTypeRepo;
        private IGeneralRequestTypeCategoryRepo _generalRequestTypeCategoryRepo;
        private IGeneralRequestTypeRepo _generalRequestTypeRepo;
        private IGeneralTypeRepo _generalTypeRepo;
        private ILetterAuthorityRepo _letterAuthorityRepo;
        private ILetterTypeRepo _letterTypeRepo;
        private ILoanTypeRepo _loanTypeRepo;
        private IMaintenanceTypeRepo _maintenanceTypeRepo;
        private IOverTimeTypeRepo _overTimeTypeRepo;

        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
        }

        public ICircularsDecisionRepo CircularsDecisionRepo => _circularsDecisionRepo ??= new CircularsDecisionRepo(_context);
        public ICircularsDecisionTypeRepo CircularsDecisionTypeRepo => _circularsDecisionTypeRepo ??= new CircularsDecisionTypeRepo(_context);
        public IDocumentsTypesRepo DocumentsTypesRepo => _documentsTypesRepo ??= new DocumentsTypesRepo(_context);
        public IEmployeeRuleFilterRepo EmployeeRuleFilterRepo => _employeeRuleFilterRepo ??= new EmployeeRuleFilterRepo(_context);
        public IEmployeeRuleFilterDetailRepo EmployeeRuleFilterDetailRepo => _employeeRuleFilterDetailRepo ??= new EmployeeRuleFilterDetailRepo(_context);
        public IEmploymentStatusTypesRepo EmploymentStatusTypesRepo => _employmentStatusTypesRepo ??= new EmploymentStatusTypesRepo(_context);
        public IFinancialPaymentTypeRepo FinancialPaymentTypeRepo => _financialPaymentTypeRepo ??= new FinancialPaymentTypeRepo(_context);
        public IFingerPrintTypeRepo FingerPrintTypeRepo => _fingerPrintTypeRepo ??= new FingerPrintTypeRepo(_context);
        public IGeneralRequestTypeCategoryRepo GeneralRequestTypeCategoryRepo => _generalRequestTypeCategoryRepo ??= new GeneralRequestTypeCategoryRepo(_context);
        public IGeneralRequestTypeRepo GeneralRequestTypeRepo => _generalRequestTypeRepo ??= new GeneralRequestTypeRepo(_context);
        public IGeneralTypeRepo GeneralTypeRepo => _generalTypeRepo ??= new GeneralTypeRepo(_context);
        public ILetterAuthorityRepo LetterAuthorityRepo => _letterAuthorityRepo ??= new LetterAuthorityRepo(_context);
        public ILetterTypeRepo LetterTypeRepo => _letterTypeRepo ??= new LetterTypeRepo(_context);
        public ILoanTypeRepo LoanTypeRepo => _loanTypeRepo ??= new LoanTypeRepo(_context);
        public IMaintenanceTypeRepo MaintenanceTypeRepo => _maintenanceTypeRepo ??= new MaintenanceTypeRepo(_context);
        public IOverTimeTypeRepo OverTimeTypeRepo => _overTimeTypeRepo ??= new OverTimeTypeRepo(_context);

        public int Commit()
        {
            return _context.SaveChanges();
        }
    }
}
