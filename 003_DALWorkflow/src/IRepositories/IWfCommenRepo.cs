using DAL.Workflow.Entities;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IWfCommenRepo
    {
        IQueryable<Position> GetAllPositionsAsQueryable();
        IQueryable<Department> GetAllDepartmentsAsQueryable();
    }
}
