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
        /// The track of the request type set for the employee's user; null when none is set.
        /// </summary>
        public WfTrack GetEmployeeTrackReturnTrack(int employeeCode, int requestTypeId)
        {
            return EmployeeTracks(employeeCode, requestTypeId).Select(p => p.Track).FirstOrDefault();
        }

        /// <summary>
        /// The employee's own track of the request type, else the request type's general track
        /// (set for no user).
        /// </summary>
        public WfTrack GetEmployeeTrackOrByLevel(int employeeCode, int requestTypeId)
        {
            return GetEmployeeTrackReturnTrack(employeeCode, requestTypeId)
                ?? _context.WfEmployeeTracks.AsNoTracking().Where(p => p.UserId == null && p.RequestTypeId == requestTypeId && p.TrackId != null)
                                            .Select(p => p.Track).FirstOrDefault();
        }

        /// <summary>
        /// The employee's own track row of the request type; an empty row (no TrackId) when none is set.
        /// </summary>
        public WfEmployeeTrack GetEmployeeTrack(int employeeCode, int requestTypeId, bool withTrack)
        {
            var query = EmployeeTracks(employeeCode, requestTypeId);
            if (withTrack)
                query = query.Include(p => p.Track);
            return query.FirstOrDefault() ?? new WfEmployeeTrack();
        }

        /// <summary>
        /// The overload-budget tracks of the request type open to the employee: the employee's
        /// own, or the general ones (set for no user).
        /// </summary>
        public List<WfEmployeeTrack> GetEmployeeTrackOverLoadBudget(int employeeCode, int requestTypeId)
        {
            var userIds = _context.SecurityUsers.Where(u => u.EmployeeCode == employeeCode).Select(u => (int?)u.SecurityUserCode);
            return _context.WfEmployeeTracks.AsNoTracking().Include(p => p.Track)
                .Where(p => p.RequestTypeId == requestTypeId && p.Track.IsOverloadBudget && (p.UserId == null || userIds.Contains(p.UserId)))
                .ToList();
        }

        private IQueryable<WfEmployeeTrack> EmployeeTracks(int employeeCode, int requestTypeId)
        {
            var userIds = _context.SecurityUsers.Where(u => u.EmployeeCode == employeeCode).Select(u => (int?)u.SecurityUserCode);
            return _context.WfEmployeeTracks.AsNoTracking()
                .Where(p => p.RequestTypeId == requestTypeId && p.TrackId != null && userIds.Contains(p.UserId));
        }

        /// <summary>
        /// Whether the track is one the employee may follow for the request type: their track for the
        /// type, or one of their tracks for a subtype of it.
        /// </summary>
        public bool CheckIsValidTrack(int employeeCode, int requestTypeId, int trackCode)
        {
            return EmployeeTracks(employeeCode, requestTypeId).Any(p => p.TrackId == trackCode)
                || _context.WfOtherEmployeeTracks.Any(p => p.EmployeeCode == employeeCode && p.RequestTypeId == requestTypeId && p.TrackId == trackCode);
        }


        /// <summary>
        /// The code of the employee's own track of the request type; else, when
        /// flowEmployeeSupervisor, that of the employee's section manager; else the employee's track
        /// of the substitute request type, when one is given; 0 when none.
        /// </summary>
        public int GetEmployeeTrackCode(int employeeCode, int requestTypeId, bool flowEmployeeSupervisor = true, int substituteRequestCode = 0)
        {
            int? trackId = EmployeeTracks(employeeCode, requestTypeId).Select(p => p.TrackId).FirstOrDefault();
            if (trackId == null && flowEmployeeSupervisor)
            {
                int? supervisor = (from e in _context.Employees
                                   join s in _context.Sections on e.SectionCode equals s.SectionCode
                                   where e.EmployeeCode == employeeCode
                                   select s.ManagerCode).FirstOrDefault();
                if (supervisor != null)
                    trackId = EmployeeTracks(supervisor.Value, requestTypeId).Select(p => p.TrackId).FirstOrDefault();
            }
            if (trackId == null && substituteRequestCode > 0)
                trackId = EmployeeTracks(employeeCode, substituteRequestCode).Select(p => p.TrackId).FirstOrDefault();
            return trackId ?? 0;
        }

    }
}
