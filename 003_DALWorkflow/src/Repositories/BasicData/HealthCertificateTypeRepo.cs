/*
 * Stages adds, edits and removals of health certificate types on a context that it can also
 * dispose through the standard dispose pattern.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.BasicData;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// The health certificate types (new card, renewal, ...).
    /// </summary>
    public class HealthCertificateTypeRepo : IHealthCertificateTypeRepo
    {
        WorkflowContext _context;
        public HealthCertificateTypeRepo(WorkflowContext context)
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
            // Setting _context to null makes a second Dispose do nothing. Any other method called
            // afterwards throws NullReferenceException.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }

        public void Add(HealthCertificateType entity)
        {
            _context.HealthCertificateTypes.Add(entity);
        }

        public void Edit(HealthCertificateType entity)
        {
            // Single throws when no row has the code. The tracked row then takes the entity's
            // scalar values.
            var model = _context.HealthCertificateTypes.Single(c => c.HealthCertificateTypeCode == entity.HealthCertificateTypeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public HealthCertificateType GetById(int id)
        {
            // Tracked, so the row can be changed in place or passed to Remove.
            return _context.HealthCertificateTypes.FirstOrDefault(p => p.HealthCertificateTypeCode == id);
        }

        public void Remove(HealthCertificateType entity)
        {
            _context.HealthCertificateTypes.Remove(entity);
        }
    }
}
