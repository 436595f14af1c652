/*
 * Stages adds, edits and removals of leave types on a context that this repository disposes of,
 * and offers three untracked reads: a composable query, a plain list and a list ordered by code.
 * Edit loads the stored row by VacationCode and overwrites its values, so the entity passed in is
 * never attached itself.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// Repository for leave types; GetById is tracked so that a loaded type can be changed field by
    /// field, the list reads are not. Nothing is saved here.
    /// </summary>
    public class VacationTypeRepo : IVacationTypeRepo
    {
        WorkflowContext _context;
        public VacationTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only a call with disposing true releases the context; the null check lets Dispose run
        /// more than once without error.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }

        public void Add(VacationType entity)
        {
            _context.VacationTypes.Add(entity);
        }

        public void Edit(VacationType entity)
        {
            // Single throws InvalidOperationException when the code is missing, so Edit never adds
            // a new row.
            var model = _context.VacationTypes.Single(c => c.VacationCode == entity.VacationCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public VacationType GetById(byte id)
        {
            // VacationCode is a byte, so codes range from 0 to 255; null when no row matches.
            return _context.VacationTypes.FirstOrDefault(p => p.VacationCode == id);
        }

        public void Remove(VacationType entity)
        {
            // Remove marks the entity deleted, attaching it first when it is not tracked; the row
            // is deleted only when the context is saved.
            _context.VacationTypes.Remove(entity);
        }

        public IQueryable<VacationType> GetAllQueryable()
        {
            return _context.VacationTypes.AsNoTracking();
        }

        /// <summary>
        /// No ordering is applied, so the rows come in whatever order the database returns;
        /// GetAllVacationTypes sorts by code.
        /// </summary>
        public List<VacationType> GetAllList()
        {
            return _context.VacationTypes.AsNoTracking().ToList();
        }

        public List<VacationType> GetAllVacationTypes()
        {
            return _context.VacationTypes.AsNoTracking().OrderBy(p => p.VacationCode).ToList();
        }
    }
}
