using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Repository for the approval tracks assigned to employees and users; a row with a UserId is a
    /// user's track. Nothing is saved here.
    /// </summary>
    public class WfEmployeeTrackRepo : IWfEmployeeTrackRepo
    {
        /// <summary>The personal-use store request, the request type of a user's store track.</summary>
        private const int StoreRequestType = 28;
        WorkflowContext _context;
        public WfEmployeeTrackRepo(WorkflowContext context)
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

        public void Add(WfEmployeeTrack entity)
        {
            _context.WfEmployeeTracks.Add(entity);
        }

        public void Edit(WfEmployeeTrack entity)
        {
            var model = _context.WfEmployeeTracks.Single(c => c.EmployeeTrackId == entity.EmployeeTrackId);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public WfEmployeeTrack GetById(int id)
        {
            return _context.WfEmployeeTracks.FirstOrDefault(p => p.EmployeeTrackId == id);
        }

        public void Remove(WfEmployeeTrack entity)
        {
            _context.WfEmployeeTracks.Remove(entity);
        }

        /// <summary>The users' tracks, of one user when userId is given.</summary>
        public List<WfEmployeeTrack> GetAllUserTrack(int? userId)
        {
            return _context.WfEmployeeTracks.AsNoTracking()
                .Where(p => p.UserId != null && (userId == null || p.UserId == userId))
                .OrderBy(p => p.EmployeeTrackId).ToList();
        }

        /// <summary>True when the user has no store track other than the one being edited.</summary>
        public bool UserNotHaveStoreTrack(int? employeeTrackId, int userId)
        {
            return !_context.WfEmployeeTracks.Any(p => p.UserId == userId && p.RequestTypeId == StoreRequestType
                && (employeeTrackId == null || p.EmployeeTrackId != employeeTrackId));
        }

        /// <summary>The user's row at the location, with the user; null when the user is not there.</summary>
        public SecurityUserLocation GetUserByLocationCode(int userId, byte locationCode)
        {
            return _context.SecurityUserLocations.AsNoTracking().Include(p => p.SecurityUserCodeNavigation)
                .FirstOrDefault(p => p.SecurityUserCode == userId && p.LocationCode == locationCode);
        }

        /// <summary>
        /// Whether the track is one the employee may follow for the request type: their track for the
        /// type, or one of their tracks for a subtype of it.
        /// </summary>
        public bool CheckIsValidTrack(int employeeCode, int requestTypeId, int trackCode)
        {
            return _context.WfEmployeeTracks.Any(p => p.EmployeeCode == employeeCode && p.RequestTypeId == requestTypeId && p.TrackId == trackCode)
                || _context.WfOtherEmployeeTracks.Any(p => p.EmployeeCode == employeeCode && p.RequestTypeId == requestTypeId && p.TrackId == trackCode);
        }

        /// <summary>The track that the employee follows for the request type; null when none is set.</summary>
        public WfTrack GetEmployeeTrackReturnTrack(int employeeCode, int requestTypeId)
        {
            var trackId = _context.WfEmployeeTracks.Where(p => p.EmployeeCode == employeeCode && p.RequestTypeId == requestTypeId).Select(p => p.TrackId);
            return _context.WfTracks.AsNoTracking().FirstOrDefault(p => trackId.Contains(p.TrackId));
        }
    }
}
