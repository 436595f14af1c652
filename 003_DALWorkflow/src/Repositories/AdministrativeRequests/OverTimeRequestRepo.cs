using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class OverTimeRequestRepo : IOverTimeRequestRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with what its details view shows: track, status, creator and signatures.
        /// </summary>
        public OverTimeRequest GetDetails(long id)
        {
            return _context.OverTimeRequests.AsNoTracking()
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.WfOverTimeRequestSignatures)
                .FirstOrDefault(p => p.OverTimeRequestId == id);
        }

        /// <summary>
        /// The request, tracked, with its track, signatures and days.
        /// </summary>
        public OverTimeRequest GetById(long id)
        {
            return _context.OverTimeRequests
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WfOverTimeRequestSignatures)
                .Include(p => p.WfOverTimeRequestDetails)
                .Include(p => p.WfOverTimeRequestFinalSignatures)
                .FirstOrDefault(p => p.OverTimeRequestId == id);
        }

        public OverTimeRequest GetWithOutSigById(long id)
        {
            return _context.OverTimeRequests.AsNoTracking().FirstOrDefault(p => p.OverTimeRequestId == id);
        }

        public void Add(OverTimeRequest entity)
        {
            _context.OverTimeRequests.Add(entity);
        }

        /// <summary>
        /// Copies the request's values onto the stored one. Given signatures or days replace the
        /// stored ones; without them the stored ones stay.
        /// </summary>
        public void Edit(OverTimeRequest entity)
        {
            var stored = _context.OverTimeRequests.Include(p => p.WfOverTimeRequestSignatures).Include(p => p.WfOverTimeRequestDetails)
                                                  .Single(p => p.OverTimeRequestId == entity.OverTimeRequestId);
            _context.Entry(stored).CurrentValues.SetValues(entity);
            if (entity.WfOverTimeRequestSignatures?.Any() == true)
            {
                _context.OverTimeRequestSignatures.RemoveRange(stored.WfOverTimeRequestSignatures);
                foreach (var signature in entity.WfOverTimeRequestSignatures)
                    stored.WfOverTimeRequestSignatures.Add(signature);
            }
            if (entity.WfOverTimeRequestDetails?.Any() == true)
            {
                _context.OverTimeRequestDetails.RemoveRange(stored.WfOverTimeRequestDetails);
                foreach (var detail in entity.WfOverTimeRequestDetails)
                    stored.WfOverTimeRequestDetails.Add(detail);
            }
        }

        public void Remove(OverTimeRequest entity)
        {
            _context.OverTimeRequests.Remove(entity);
        }

        /// <summary>
        /// Whether the employee has another overtime request (not the given one) that is not
        /// rejected, on the given day.
        /// </summary>
        public bool CheckHaveRequestInDate(int employeeId, DateTime requestDate, long? exceptRequestId)
        {
            return _context.OverTimeRequests.Any(p => p.EmployeeId == employeeId && p.RequestDate.Date == requestDate.Date &&
                                                      p.DepartmentApproval != 2 && p.OverTimeRequestId != (exceptRequestId ?? 0));
        }

        /// <summary>
        /// The requests of the given ids, with their tracks, read-only.
        /// </summary>
        public List<OverTimeRequest> GetByIdz(List<long> ids)
        {
            return _context.OverTimeRequests.AsNoTracking().Include(p => p.TrackCodeNavigation).Where(p => ids.Contains(p.OverTimeRequestId)).ToList();
        }
    }
}
