/*
 * Reads agency natures and stages changes to them through the shared WorkflowContext; none of
 * these methods saves, so the caller must save the context for changes to persist.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAgencyNatureRepo : IAcademicAgencyNatureRepo
    {
        private readonly WorkflowContext _context;

        public AcademicAgencyNatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<Academic_AgencyNature> GetAll()
        {
            return _context.AcademicAgencyNatures.AsNoTracking();
        }

        public Academic_AgencyNature GetById(int id)
        {
            // The result is tracked, and it is null when no row has the code, unlike the untracked
            // rows from GetAll.
            return _context.AcademicAgencyNatures.FirstOrDefault(p => p.AgencyNatureCode == id);
        }

        public void Add(Academic_AgencyNature entity)
        {
            _context.AcademicAgencyNatures.Add(entity);
        }

        public void Edit(Academic_AgencyNature entity)
        {
            // Single throws if the code matches no row or several; SetValues then copies the given
            // values onto the tracked row.
            var model = _context.AcademicAgencyNatures.Single(p => p.AgencyNatureCode == entity.AgencyNatureCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public void Remove(Academic_AgencyNature entity)
        {
            _context.AcademicAgencyNatures.Remove(entity);
        }
    }
}
