using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Repositories.Academic;
using DAL.Workflow.Repositories.AdministrativeRequests;
using DAL.Workflow.Repositories.RecruitRequests;

namespace DAL.Workflow
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly WorkflowContext _context;
        private IAcademicAwardRepo _academicAwardRepo;
        private IMaintenancesRequestRepo _maintenancesRequestRepo;
        private IMedicalInquiryRequestRepo _medicalInquiryRequestRepo;
        private IOverTimeRequestFinalSignatureRepo _overTimeRequestFinalSignatureRepo;
        private ICasualRequestRepo _casualRequestRepo;

        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
        }

        public IAcademicAwardRepo AcademicAwardRepo => _academicAwardRepo ??= new AcademicAwardRepo(_context);
        public IMaintenancesRequestRepo MaintenancesRequestRepo => _maintenancesRequestRepo ??= new MaintenancesRequestRepo(_context);
        public IMedicalInquiryRequestRepo MedicalInquiryRequestRepo => _medicalInquiryRequestRepo ??= new MedicalInquiryRequestRepo(_context);
        public IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo => _overTimeRequestFinalSignatureRepo ??= new OverTimeRequestFinalSignatureRepo(_context);
        public ICasualRequestRepo CasualRequestRepo => _casualRequestRepo ??= new CasualRequestRepo(_context);

        public int Commit()
        {
            return _context.SaveChanges();
        }
    }
}
