using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The approval tracks that requests follow, with their steps.
    /// </summary>
    public class TrackRepo : ITrackRepo
    {
        private readonly WorkflowContext _context;

        public TrackRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WfTrack GetById(int? id)
        {
            return _context.WfTracks.Include(p => p.WfTrackDetails).FirstOrDefault(p => p.TrackId == id);
        }

        public List<WfTrack> GetTracksByRequestType(int requestTypeId)
        {
            return _context.WfTracks.AsNoTracking().Where(p => p.RequestTypeId == requestTypeId).OrderBy(p => p.TrackId).ToList();
        }

        /// <summary>The track of the request type at the location, with its request type; null when there is none.</summary>
        public WfTrack GetTracksByRequestTypeAndLocation(byte locationCode, int requestTypeId)
        {
            return _context.WfTracks.AsNoTracking().Include(p => p.RequestType).OrderBy(p => p.TrackId)
                .FirstOrDefault(p => p.RequestTypeId == requestTypeId && p.LocationCode == locationCode);
        }
    }
}
