/*
 * Stages adds, edits and deletes of one entity type on the shared WorkflowContext and reads rows
 * back. Edit merges an incoming copy into the stored row but keeps the stored creator and creation
 * date of its CreateModify audit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Add, read, edit and delete of one entity over the shared context; Edit keeps the stored
    /// creator and creation date of the entity's Audit. Nothing is saved until the context is.
    /// </summary>
    public class GenericAuditRepository<TEntity, TKey> where TEntity : class
    {
        private readonly WorkflowContext _context;

        public GenericAuditRepository(WorkflowContext context)
        {
            _context = context;
        }

        public void Add(TEntity entity)
        {
            _context.Set<TEntity>().Add(entity);
        }

        public IQueryable<TEntity> GetAll()
        {
            // Rows come back untracked, so changing them stages nothing until they are passed to
            // Edit.
            return _context.Set<TEntity>().AsNoTracking();
        }

        public TEntity GetById(TKey id)
        {
            // Find checks tracked entities before querying and returns null when no row has the
            // key.
            return _context.Set<TEntity>().Find(id);
        }

        public void Edit(TEntity entity)
        {
            var incoming = _context.Entry(entity);
            // Builds the incoming entity's key values in key order, so a composite key works too.
            var data = _context.Set<TEntity>().Find(incoming.Metadata.FindPrimaryKey().Properties.Select(p => incoming.Property(p.Name).CurrentValue).ToArray());
            var dataEntry = _context.Entry(data);
            // SetValues copies scalar columns only; the audit reference is merged below.
            dataEntry.CurrentValues.SetValues(entity);
            var audit = dataEntry.References.FirstOrDefault(r => r.Metadata.ClrType == typeof(CreateModify));
            var entityAudit = audit == null ? null : (CreateModify)incoming.Reference(audit.Metadata.Name).CurrentValue;
            // Runs only when both rows have their audit loaded; the stored creator and date
            // overwrite the incoming ones before copying, so an edit never changes who created the
            // row.
            if (audit?.CurrentValue is CreateModify dataAudit && entityAudit != null)
            {
                entityAudit.CreationDate = dataAudit.CreationDate;
                entityAudit.CreatedBy = dataAudit.CreatedBy;
                _context.Entry(dataAudit).CurrentValues.SetValues(entityAudit);
            }
        }

        public void Remove(TEntity entity)
        {
            _context.Set<TEntity>().Remove(entity);
        }
    }
}
