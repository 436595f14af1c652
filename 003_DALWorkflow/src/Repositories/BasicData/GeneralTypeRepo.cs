/*
 * Stages creates, updates and deletes of GeneralTypes rows in the injected WorkflowContext and
 * reads them back by code or as a query. None of these methods saves, so changes stay pending
 * until the caller saves the context. The repository disposes the context it was given, so no
 * other member may be called after Dispose.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class GeneralTypeRepo : IGeneralTypeRepo
    {
        WorkflowContext _context;
        public GeneralTypeRepo(WorkflowContext context)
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
        public void Add(GeneralTypes entity)
        {
            _context.GeneralTypes.Add(entity);
        }

        public void Edit(GeneralTypes entity)
        {
            // Single throws unless exactly one row has this code. SetValues then copies the
            // incoming object's property values onto the tracked row, so only the values that
            // differ are marked modified.
            var model = _context.GeneralTypes.Single(c => c.GeneralTypeCode == entity.GeneralTypeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public IQueryable<GeneralTypes> GetAll()
        {
            // The returned rows are not tracked, so changing them saves nothing. The query runs
            // only when it is enumerated.
            return _context.GeneralTypes.AsNoTracking().AsQueryable();
        }

        public GeneralTypes GetById(int id)
        {
            return _context.GeneralTypes.FirstOrDefault(p => p.GeneralTypeCode == id);
        }

        public void Remove(GeneralTypes entity)
        {
            _context.GeneralTypes.Remove(entity);
        }
    }
}
