/*
 * Reads activity types and stages changes to them through the shared WorkflowContext; no method
 * here saves, so changes reach the database only when the caller saves the context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicActivityTypeRepo : IAcademicActivityTypeRepo
    {
        private readonly WorkflowContext _context;

        public AcademicActivityTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<Academic_ActivityType> GetAll()
        {
            // The rows are untracked, so changing them and saving has no effect; use Edit instead.
            return _context.AcademicActivityTypes.AsNoTracking();
        }

        public Academic_ActivityType GetById(int id)
        {
            return _context.AcademicActivityTypes.FirstOrDefault(p => p.ActivityTypeCode == id);
        }

        public void Add(Academic_ActivityType entity)
        {
            _context.AcademicActivityTypes.Add(entity);
        }

        public void Edit(Academic_ActivityType entity)
        {
            // Single throws when no row, or more than one, has the code; the tracked row then
            // takes the given values, and only the changed columns are marked modified.
            var model = _context.AcademicActivityTypes.Single(p => p.ActivityTypeCode == entity.ActivityTypeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public void Remove(Academic_ActivityType entity)
        {
            _context.AcademicActivityTypes.Remove(entity);
        }
    }
}
