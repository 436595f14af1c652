/*
 * Reads position task rows, each tied to a department and a position code, and stages changes to
 * them. List and detail reads are untracked, while GetById returns a tracked row that can be
 * changed in place. Add, AddRange, Edit and Remove only stage work for the caller's save.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRrequests
{
    /// <summary>
    /// Repository for the tasks of each position in a department; Add, Edit and Remove only stage
    /// changes for the unit of work to commit.
    /// </summary>
    public class PositionTasksRepo : IPositionTasksRepo
    {
        private readonly WorkflowContext _context;

        public PositionTasksRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<PositionTasks> GetAll()
        {
            return _context.PositionTaskss.AsNoTracking();
        }

        public List<PositionTasks> GetAllList()
        {
            return _context.PositionTaskss.AsNoTracking().ToList();
        }

        /// <summary>
        /// Loads the task with its department and position.
        /// </summary>
        public PositionTasks GetDetails(long id)
        {
            // Department and position load in the same query, and the result is untracked.
            return _context.PositionTaskss.AsNoTracking()
                .Include(p => p.DepartmentCodeNavigation)
                .Include(p => p.positionCodeNavigation)
                .FirstOrDefault(p => p.PositionTasksCode == id);
        }

        public PositionTasks GetById(long id)
        {
            // Unlike the other reads, this one is tracked, so changes to the returned row are
            // saved with the context.
            return _context.PositionTaskss.FirstOrDefault(p => p.PositionTasksCode == id);
        }

        public PositionTasks GetWithOutSigById(long id)
        {
            // Returns the same row as GetById but untracked, for reading only.
            return _context.PositionTaskss.AsNoTracking().FirstOrDefault(p => p.PositionTasksCode == id);
        }

        public List<PositionTasks> GetAllByPosition(string positionCode)
        {
            return _context.PositionTaskss.AsNoTracking().Where(p => p.positionCode == positionCode).ToList();
        }

        public void Add(PositionTasks entity)
        {
            _context.PositionTaskss.Add(entity);
        }

        public void AddRange(List<PositionTasks> entities)
        {
            _context.PositionTaskss.AddRange(entities);
        }

        public void Edit(PositionTasks entity)
        {
            // Single throws when no row, or more than one, has the code. The tracked row then
            // takes the entity's scalar values.
            var model = _context.PositionTaskss.Single(p => p.PositionTasksCode == entity.PositionTasksCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public void Remove(PositionTasks entity)
        {
            // Marks the passed instance deleted, attaching it when it is untracked. If the context
            // already tracks another instance with the same key, EF throws, so in that case pass
            // the one from GetById.
            _context.PositionTaskss.Remove(entity);
        }
    }
}
