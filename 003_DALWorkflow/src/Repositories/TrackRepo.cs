using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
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
    }
}
