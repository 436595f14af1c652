/*
 * Offers the residence type list both synchronously and as an awaitable Task.
 */
using DAL.Workflow.Entities.BasicData;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IResidenceTypeRepo
    {
        List<ResidenceType> GetAll();
        Task<List<ResidenceType>> GetAllAsync();
    }
}
