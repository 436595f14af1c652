/*
 * Handles the MaintenanceTypes set of the injected WorkflowContext, with MaintenanceTypeCode as
 * the lookup key. Add, Edit and Remove change only the context's tracked state, so the caller must
 * save it for them to take effect. Dispose disposes the shared context as well, after which the
 * repository cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.ApplicationContext;

namespace DAL.Workflow.Repositories.BasicData
{
    public class MaintenanceTypeRepo : IMaintenanceTypeRepo
    {
        WorkflowContext _context;
        public MaintenanceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;

        }
        public void Add(MaintenanceType entity)
        {
            _context.MaintenanceTypes.Add(entity);
        }

        public void Edit(MaintenanceType entity)
        {
            // Throws InvalidOperationException unless exactly one row matches. The tracked row
            // then receives the incoming values, and only the changed ones are marked modified.
            var model = _context.MaintenanceTypes.Single(c => c.MaintenanceTypeCode == entity.MaintenanceTypeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public IQueryable<MaintenanceType> GetAll()
        {
            // Gives a deferred, untracked query that callers can filter further. It must be
            // enumerated before disposal.
            return _context.MaintenanceTypes.AsNoTracking().AsQueryable();
        }

        public MaintenanceType GetById(int id)
        {
            // Returns null if the code is not found.
            return _context.MaintenanceTypes.FirstOrDefault(p => p.MaintenanceTypeCode == id);
        }

        public void Remove(MaintenanceType entity)
        {
            _context.MaintenanceTypes.Remove(entity);
        }
    }
}
