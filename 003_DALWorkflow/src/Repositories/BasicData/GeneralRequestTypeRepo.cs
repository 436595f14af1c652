/*
 * Stages adds, edits and removals of general request types in a context supplied by the caller and
 * reads them back. No query here uses AsNoTracking, so every row returned is tracked. Edit
 * overwrites the stored row's scalar values with those of the incoming object, and
 * GetRequestTypeTrack narrows the list to types flagged for a different track.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    
    public class GeneralRequestTypeRepo : IGeneralRequestTypeRepo
    {
        private WorkflowContext _context;

        public GeneralRequestTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposal happens only on an explicit call and only once, after which the context field
        /// is null.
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


        public void Add(GeneralRequestType entity)
        {
            _context.GeneralRequestTypes.Add(entity);
        }

        /// <summary>
        /// ToList runs the query immediately and loads every row into the context's change tracker.
        /// </summary>
        public IEnumerable<GeneralRequestType> GetAll()
        {
            return _context.GeneralRequestTypes.ToList();
        }

        public GeneralRequestType GetById(int id)
        {
            return _context.GeneralRequestTypes.FirstOrDefault(p => p.GeneralRequestTypeCode == id);
        }

        /// <summary>
        /// Single throws when no row matches the code. Only scalar properties are copied, so any
        /// navigation collections on the incoming object are ignored.
        /// </summary>
        public void Edit(GeneralRequestType entity)
        {
            var dbEntry = _context.GeneralRequestTypes.Single(c => c.GeneralRequestTypeCode == entity.GeneralRequestTypeCode);
            _context.Entry(dbEntry).CurrentValues.SetValues(entity);
        }

        public void Remove(GeneralRequestType entity)
        {
            _context.GeneralRequestTypes.Remove(entity);
        }


        public List<GeneralRequestType> GetRequestTypeTrack()
        {
            return _context.GeneralRequestTypes.Where(p => p.HaveDifferentTrack).ToList();
        }

    }
}
