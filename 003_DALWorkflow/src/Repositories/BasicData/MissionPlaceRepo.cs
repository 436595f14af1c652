using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// The places that missions go to, with the permission type a mission there takes.
    /// </summary>
    public class MissionPlaceRepo : IMissionPlaceRepo
    {
        private readonly WorkflowContext _context;

        public MissionPlaceRepo(WorkflowContext context)
        {
            _context = context;
        }

        public MissionPlace GetById(int missionPlaceCode)
        {
            return _context.MissionPlaces.AsNoTracking().FirstOrDefault(p => p.MissionPlaceCode == missionPlaceCode);
        }
    }
}
