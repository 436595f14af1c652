using DAL.Workflow.Entities;
using DAL.Workflow.Entities.General;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IWfCommenRepo
    {
        IQueryable<Position> GetAllPositionsAsQueryable();
        IQueryable<Department> GetAllDepartmentsAsQueryable();
        Section GetSectionByCode(string sectionCode);
        UserType GetUserType(int userTypeId);
    }
}
