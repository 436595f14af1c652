/*
 * Stages changes to agency types on the injected WorkflowContext without saving it. Reads and Edit
 * match on AgencyTypeCode, GetAll gives an untracked listing, and Add, Edit and Remove only mark
 * entities for a later save by the context's owner.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAgencyTypeRepo : IAcademicAgencyTypeRepo
    {
        private readonly WorkflowContext _context;

        public AcademicAgencyTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<Academic_AgencyType> GetAll()
        {
            return _context.AcademicAgencyTypes.AsNoTracking();
        }

        public Academic_AgencyType GetById(int id)
        {
            return _context.AcademicAgencyTypes.FirstOrDefault(p => p.AgencyTypeCode == id);
        }

        public void Add(Academic_AgencyType entity)
        {
            _context.AcademicAgencyTypes.Add(entity);
        }

        public void Edit(Academic_AgencyType entity)
        {
            // Single throws if no stored row has the code, while GetById returns null; SetValues
            // copies the given entity's scalar values onto the tracked row, so the entity passed
            // in stays untracked.
            var model = _context.AcademicAgencyTypes.Single(p => p.AgencyTypeCode == entity.AgencyTypeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public void Remove(Academic_AgencyType entity)
        {
            _context.AcademicAgencyTypes.Remove(entity);
        }
    }
}
