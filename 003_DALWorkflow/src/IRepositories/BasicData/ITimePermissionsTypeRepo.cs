/*
 * Exposes time permission types as a single read query.
 */
using DAL.Workflow.Entities.BasicData;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ITimePermissionsTypeRepo
    {
        IQueryable<TimePermissionsType> GetAllPermissionsTypes();
    }
}
