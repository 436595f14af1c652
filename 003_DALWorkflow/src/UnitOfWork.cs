/*
 * Gives the workflow services one entry point to a single WorkflowContext and to the repositories
 * built over it. Each repository property creates its repository on first read with ??=, hands it
 * the shared context and then returns that same instance, so every repository stages its changes
 * in one change tracker. Nothing reaches the database until Commit or CommitTransaction calls
 * SaveChanges. CommitTransaction also returns audit rows for what it saved. LogSaveChangesData
 * writes such rows to the trace only once LogData is set with auditing on, so callers set LogData,
 * commit, then pass the rows on.
 */
using Logging;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.Repositories;
using DAL.Workflow.Repositories.Academic;
using DAL.Workflow.Repositories.AttendanceRrequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Repositories.AdministrativeRequests;
using DAL.Workflow.Repositories.RecruitRequests;
using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.Repositories.BasicData;
using DAL.Workflow.IRepositories.FinancialRequests;
using DAL.Workflow.Repositories.FinancialRequests;
using DAL.Workflow.IRepositories.TrainingCoursesRequests;
using DAL.Workflow.Repositories.TrainingCoursesRequests;
using DAL.Workflow.IRepositories.Helpdesk;
using DAL.Workflow.Repositories.Helpdesk;
using DAL.Workflow.Repositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Text.Json;

namespace DAL.Workflow
{
    /// <summary>
    /// All database access goes through _context. The class holds no query logic of its own, only
    /// the repository cache, the actor's LogData and the two save paths.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Set once in the constructor and passed to every repository created below. Because they
        /// all share it, changes staged through any of them land in the same change tracker and are
        /// written by one SaveChanges.
        /// </summary>
        private readonly WorkflowContext _context;
        /// <summary>
        /// Each repository cache field stays null until its property is first read, then holds the
        /// one instance that property returns from then on. The fields declared beside their
        /// properties further down follow the same rule.
        /// </summary>
        private IAcademicActivityTypeRepo _academicActivityTypeRepo;
        private IAcademicAgencyNatureRepo _academicAgencyNatureRepo;
        private IAcademicAgencyTypeRepo _academicAgencyTypeRepo;
        private IAcademicAuthorOrderRepo _academicAuthorOrderRepo;
        private IPositionTasksRepo _positionTasksRepo;
        private IWfCommenRepo _wfCommenRepo;
        private ISyncWithPayRollRepo _syncWithPayRollRepo;
        private IAcademicAwardRepo _academicAwardRepo;
        private IMaintenancesRequestRepo _maintenancesRequestRepo;
        private IMedicalInquiryRequestRepo _medicalInquiryRequestRepo;
        private IOverTimeRequestFinalSignatureRepo _overTimeRequestFinalSignatureRepo;
        private ICasualRequestRepo _casualRequestRepo;
        private IPenaltyRequestRepo _penaltyRequestRepo;
        private IChangeDayOffRequestRepo _changeDayOffRequestRepo;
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
        private IConfigParametersRepo _configParametersRepo;
        private ISecurityUserRepo _securityUserRepo;
        private ITrackRepo _trackRepo;
        private IEmployeeRepo _employeeRepo;
        private IEmployeeDelegationRepo _employeeDelegationRepo;
        private IMasterRequestRepo _masterRequestRepo;
        private ICurrenciesRateRepo _currenciesRateRepo;
        private ITypeResidencyFeeRepo _typeResidencyFeeRepo;
        private IVacationTypeRepo _vacationTypeRepo;
        private IWfEmployeeTrackRepo _wfEmployeeTrackRepo;
        private IHelpdeskRequestRepo _helpdeskRequestRepo;
        private ITrainingCourseRequestRepo _trainingCourseRequestRepo;
        private IHealthCertificateRequestRepo _healthCertificateRequestRepo;
        private IFinancialPaymentRequestRepo _financialPaymentRequestRepo;
        private IFinancialPaymentHrRequestRepo _financialPaymentHrRequestRepo;
        private IBackToWorkRequestRepo _backToWorkRequestRepo;
        private INewJobRequestRepo _newJobRequestRepo;
        private IBonusesRequestRepo _bonusesRequestRepo;
        private IPrintBusinessCardRequestRepo _printBusinessCardRequestRepo;
        private IGeneralRequestRepo _generalRequestRepo;
        private IIntroductionletterRequestRepo _introductionletterRequestRepo;
        private IChangeEmployeeDataRequestRepo _changeEmployeeDataRequestRepo;
        private ISalaryAdvanceRequestRepo _salaryAdvanceRequestRepo;
        private IFollowRequestRepo _followRequestRepo;
        private ITransferRequestFromDepartmentRepo _transferRequestFromDepartmentRepo;
        private IBranchMasterRequestRepo _branchMasterRequestRepo;
        private IPermissionRequestRepo _permissionRequestRepo;
        private IPermissionRequestSignatureRepo _permissionRequestSignatureRepo;
        private ITimePermissionsTypeRepo _timePermissionsTypeRepo;
        private ICombinedVacationRequestRepo _combinedVacationRequestRepo;
        private ICompensationDayOfRequestRepo _compensationDayOfRequestRepo;
        private IMissionPlaceRepo _missionPlaceRepo;
        private IOtherEmployeeTrackRepo _otherEmployeeTrackRepo;
        private ICombinedVacationsRequestSignatureRepo _combinedVacationsRequestSignatureRepo;

        /// <summary>
        /// Only stores the context; no repository is built here. A unit of work that touches two
        /// repositories therefore creates just those two objects.
        /// </summary>
        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// ??= assigns only when the field is null. The first read of AcademicAwardRepo creates an
        /// AcademicAwardRepo over _context and stores it, and a second read finds the field set and
        /// returns the same object. Every repository property below works this way, so each
        /// repository instance is kept for as long as this unit of work lives.
        /// </summary>
        public IAcademicAwardRepo AcademicAwardRepo => _academicAwardRepo ??= new AcademicAwardRepo(_context);
        public IMaintenancesRequestRepo MaintenancesRequestRepo => _maintenancesRequestRepo ??= new MaintenancesRequestRepo(_context);
        public IMedicalInquiryRequestRepo MedicalInquiryRequestRepo => _medicalInquiryRequestRepo ??= new MedicalInquiryRequestRepo(_context);
        public IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo => _overTimeRequestFinalSignatureRepo ??= new OverTimeRequestFinalSignatureRepo(_context);
        public ICasualRequestRepo CasualRequestRepo => _casualRequestRepo ??= new CasualRequestRepo(_context);
        public IPenaltyRequestRepo PenaltyRequestRepo => _penaltyRequestRepo ??= new PenaltyRequestRepo(_context);
        public IChangeDayOffRequestRepo ChangeDayOffRequestRepo => _changeDayOffRequestRepo ??= new ChangeDayOffRequestRepo(_context);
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

        /// <summary>
        /// Saves everything staged in the shared context and returns SaveChanges' count of written
        /// entries, e.g. 3 for one added and two changed rows. Unlike CommitTransaction it builds
        /// no audit rows, and errors from SaveChanges are not caught here, so they reach the
        /// caller.
        /// </summary>
        public int Commit()
        {
            return _context.SaveChanges();
        }

        /// <summary>
        /// The order of these properties has no effect. Each is independent and creates its
        /// repository only when read, so no repository relies on another being built first.
        /// </summary>
        public IAcademicActivityTypeRepo AcademicActivityTypeRepo => _academicActivityTypeRepo ??= new AcademicActivityTypeRepo(_context);
        public IAcademicAgencyNatureRepo AcademicAgencyNatureRepo => _academicAgencyNatureRepo ??= new AcademicAgencyNatureRepo(_context);
        public IAcademicAgencyTypeRepo AcademicAgencyTypeRepo => _academicAgencyTypeRepo ??= new AcademicAgencyTypeRepo(_context);
        public IAcademicAuthorOrderRepo AcademicAuthorOrderRepo => _academicAuthorOrderRepo ??= new AcademicAuthorOrderRepo(_context);
        public IPositionTasksRepo PositionTasksRepo => _positionTasksRepo ??= new PositionTasksRepo(_context);
        public IWfCommenRepo WfCommenRepo => _wfCommenRepo ??= new WfCommenRepo(_context);
        public ISyncWithPayRollRepo SyncWithPayRollRepo => _syncWithPayRollRepo ??= new SyncWithPayRollRepo(_context);
        public IConfigParametersRepo ConfigParametersRepo => _configParametersRepo ??= new ConfigParametersRepo(_context);
        public ISecurityUserRepo SecurityUserRepo => _securityUserRepo ??= new SecurityUserRepo(_context);
        public ITrackRepo TrackRepo => _trackRepo ??= new TrackRepo(_context);
        public IEmployeeRepo EmployeeRepo => _employeeRepo ??= new EmployeeRepo(_context);
        public IEmployeeDelegationRepo EmployeeDelegationRepo => _employeeDelegationRepo ??= new EmployeeDelegationRepo(_context);
        public IMasterRequestRepo MasterRequestRepo => _masterRequestRepo ??= new MasterRequestRepo(_context);
        public ICurrenciesRateRepo CurrenciesRateRepo => _currenciesRateRepo ??= new CurrenciesRateRepo(_context);
        public ITypeResidencyFeeRepo TypeResidencyFeeRepo => _typeResidencyFeeRepo ??= new TypeResidencyFeeRepo(_context);
        public IVacationTypeRepo VacationTypeRepo => _vacationTypeRepo ??= new VacationTypeRepo(_context);
        /// <summary>Who acts, handed over by the app service before it commits.</summary>
        public LogData LogData { get; set; }
        public IWfEmployeeTrackRepo WfEmployeeTrackRepo => _wfEmployeeTrackRepo ??= new WfEmployeeTrackRepo(_context);
        /// <summary>
        /// This field sits beside its property instead of among the fields above; where it is
        /// declared does not change the lazy caching.
        /// </summary>
        private IOverTimeRequestRepo _overTimeRequestRepo;
        public IOverTimeRequestRepo OverTimeRequestRepo => _overTimeRequestRepo ??= new OverTimeRequestRepo(_context);

        /// <summary>
        /// Hands the audit entries of a save to the audit log when auditing is on for who acts.
        /// </summary>
        public void LogSaveChangesData(List<AuditDataModel> data)
        {
            // Returns without output when no actor has been set, when that actor's auditing is
            // off, or when no rows are given. An empty list passes this check, but the loop then
            // writes nothing.
            if (LogData == null || !LogData.IsAuditingDataEnabled || data == null)
                return;
            // Writes one trace line per row under the "Audit" category: the action date in the
            // sortable yyyy-MM-ddTHH:mm:ss form, then actor, action, table and key, separated by
            // spaces. The text goes to whatever Trace listeners the process has registered.
            foreach (var entry in data)
                System.Diagnostics.Trace.WriteLine($"{entry.ActionDate:s} {entry.ActionBy} {entry.Action} {entry.TableName} {entry.KeyValue}", "Audit");
        }
        public IHelpdeskRequestRepo HelpdeskRequestRepo => _helpdeskRequestRepo ??= new HelpdeskRequestRepo(_context);
        public ITrainingCourseRequestRepo TrainingCourseRequestRepo => _trainingCourseRequestRepo ??= new TrainingCourseRequestRepo(_context);
        public IHealthCertificateRequestRepo HealthCertificateRequestRepo => _healthCertificateRequestRepo ??= new HealthCertificateRequestRepo(_context);
        public IFinancialPaymentRequestRepo FinancialPaymentRequestRepo => _financialPaymentRequestRepo ??= new FinancialPaymentRequestRepo(_context);
        public IFinancialPaymentHrRequestRepo FinancialPaymentHrRequestRepo => _financialPaymentHrRequestRepo ??= new FinancialPaymentHrRequestRepo(_context);
        public IBackToWorkRequestRepo BackToWorkRequestRepo => _backToWorkRequestRepo ??= new BackToWorkRequestRepo(_context);
        public INewJobRequestRepo NewJobRequestRepo => _newJobRequestRepo ??= new NewJobRequestRepo(_context);
        public IBonusesRequestRepo BonusesRequestRepo => _bonusesRequestRepo ??= new BonusesRequestRepo(_context);
        public IPrintBusinessCardRequestRepo PrintBusinessCardRequestRepo => _printBusinessCardRequestRepo ??= new PrintBusinessCardRequestRepo(_context);
        public IGeneralRequestRepo GeneralRequestRepo => _generalRequestRepo ??= new GeneralRequestRepo(_context);
        public IIntroductionletterRequestRepo IntroductionletterRequestRepo => _introductionletterRequestRepo ??= new IntroductionletterRequestRepo(_context);
        public IChangeEmployeeDataRequestRepo ChangeEmployeeDataRequestRepo => _changeEmployeeDataRequestRepo ??= new ChangeEmployeeDataRequestRepo(_context);
        public ISalaryAdvanceRequestRepo SalaryAdvanceRequestRepo => _salaryAdvanceRequestRepo ??= new SalaryAdvanceRequestRepo(_context);
        public IFollowRequestRepo FollowRequestRepo => _followRequestRepo ??= new FollowRequestRepo(_context);
        public ITransferRequestFromDepartmentRepo TransferRequestFromDepartmentRepo => _transferRequestFromDepartmentRepo ??= new TransferRequestFromDepartmentRepo(_context);
        public IBranchMasterRequestRepo BranchMasterRequestRepo => _branchMasterRequestRepo ??= new BranchMasterRequestRepo(_context);
        /// <summary>
        /// From here on, each cache field is declared next to the property that fills it, and each
        /// still starts null.
        /// </summary>
        private IRequestTypeRepo _requestTypeRepo;
        public IRequestTypeRepo RequestTypeRepo => _requestTypeRepo ??= new RequestTypeRepo(_context);
        private ISecurityGroupRepo _securityGroupRepo;
        public ISecurityGroupRepo SecurityGroupRepo => _securityGroupRepo ??= new SecurityGroupRepo(_context);
        private IResidenceRequestRepo _residenceRequestRepo;
        public IResidenceRequestRepo ResidenceRequestRepo => _residenceRequestRepo ??= new ResidenceRequestRepo(_context);
        private IResidenceTypeRepo _residenceTypeRepo;
        public IResidenceTypeRepo ResidenceTypeRepo => _residenceTypeRepo ??= new ResidenceTypeRepo(_context);
        private IHealthCardRepo _healthCardRepo;
        public IHealthCardRepo HealthCardRepo => _healthCardRepo ??= new HealthCardRepo(_context);
        private IHealthCertificateTypeRepo _healthCertificateTypeRepo;
        public IHealthCertificateTypeRepo HealthCertificateTypeRepo => _healthCertificateTypeRepo ??= new HealthCertificateTypeRepo(_context);
        private IEmployeeDelegationRequestRepo _employeeDelegationRequestRepo;
        public IEmployeeDelegationRequestRepo EmployeeDelegationRequestRepo => _employeeDelegationRequestRepo ??= new EmployeeDelegationRequestRepo(_context);
        public IOtherEmployeeTrackRepo OtherEmployeeTrackRepo => _otherEmployeeTrackRepo ??= new OtherEmployeeTrackRepo(_context);
        public IPermissionRequestRepo PermissionRequestRepo => _permissionRequestRepo ??= new PermissionRequestRepo(_context);
        public IPermissionRequestSignatureRepo PermissionRequestSignatureRepo => _permissionRequestSignatureRepo ??= new PermissionRequestSignatureRepo(_context);
        public ITimePermissionsTypeRepo TimePermissionsTypeRepo => _timePermissionsTypeRepo ??= new TimePermissionsTypeRepo(_context);
        public ICombinedVacationRequestRepo CombinedVacationRequestRepo => _combinedVacationRequestRepo ??= new CombinedVacationRequestRepo(_context);
        public ICompensationDayOfRequestRepo CompensationDayOfRequestRepo => _compensationDayOfRequestRepo ??= new CompensationDayOfRequestRepo(_context);
        public IMissionPlaceRepo MissionPlaceRepo => _missionPlaceRepo ??= new MissionPlaceRepo(_context);
        /// <summary>
        /// Saves what the repositories staged and returns a row for each entity the save added,
        /// changed or deleted (added rows with the keys the database gave them).
        /// </summary>
        public List<AuditDataModel> CommitTransaction()
        {
            // The snapshot must come before SaveChanges. A successful save accepts all changes, so
            // added and modified entries become Unchanged and deleted ones are detached;
            // afterwards this filter would match nothing, and original values would equal current
            // ones. ToList runs the query now, because Where and Select are lazy. Old is null for
            // Added entries, which have no earlier row. For Modified and Deleted entries it is
            // every property's original value as JSON, e.g. {"Id":7,"Name":"A"} for a row whose
            // Name is being changed from A.
            var entries = _context.ChangeTracker.Entries().Where(p => p.State == EntityState.Added || p.State == EntityState.Modified || p.State == EntityState.Deleted)
                .Select(p => new { Entry = p, Action = p.State.ToString(), Old = p.State == EntityState.Added ? null : JsonSerializer.Serialize(p.Properties.ToDictionary(x => x.Metadata.Name, x => x.OriginalValue)) })
                .ToList();
            // The returned count is not used. If the save throws, the exception leaves the method
            // before any audit row is built, so a failed save yields no rows.
            _context.SaveChanges();
            // Built after the save so that KeyValues and NewValues hold what the database
            // generated. An added row with a key property named Id that the database assigns 15
            // gives KeyValues {"Id":15}. Action comes from the state captured before the save,
            // because State no longer reads Added, Modified or Deleted at this point. Its strings
            // are the enum names, which is what lets the "Deleted" comparison give deleted rows
            // null NewValues.
            return entries.Select(p => new AuditDataModel
            {
                TableName = p.Entry.Metadata.GetTableName(),
                Action = p.Action,
                KeyValues = JsonSerializer.Serialize(p.Entry.Properties.Where(x => x.Metadata.IsPrimaryKey()).ToDictionary(x => x.Metadata.Name, x => x.CurrentValue)),
                OldValues = p.Old,
                NewValues = p.Action == "Deleted" ? null : JsonSerializer.Serialize(p.Entry.Properties.ToDictionary(x => x.Metadata.Name, x => x.CurrentValue))
            }).ToList();
        }

        public ICombinedVacationsRequestSignatureRepo CombinedVacationsRequestSignatureRepo => _combinedVacationsRequestSignatureRepo ??= new CombinedVacationsRequestSignatureRepo(_context);
        private IResignationRequestRepo _resignationRequestRepo;
        public IResignationRequestRepo ResignationRequestRepo => _resignationRequestRepo ??= new ResignationRequestRepo(_context);
        private IResignationRequestSignatureRepo _resignationRequestSignatureRepo;
        public IResignationRequestSignatureRepo ResignationRequestSignatureRepo => _resignationRequestSignatureRepo ??= new ResignationRequestSignatureRepo(_context);
        private IDisclaimerRequestSignatureRepo _disclaimerRequestSignatureRepo;
        public IDisclaimerRequestSignatureRepo DisclaimerRequestSignatureRepo => _disclaimerRequestSignatureRepo ??= new DisclaimerRequestSignatureRepo(_context);
        private IReplacementOrganizationStructureRepo _replacementOrganizationStructureRepo;
        public IReplacementOrganizationStructureRepo ReplacementOrganizationStructureRepo => _replacementOrganizationStructureRepo ??= new ReplacementOrganizationStructureRepo(_context);
    }
}
