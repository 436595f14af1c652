/*
 * Declares one asynchronous lookup of a request type by int id.
 */
using DAL.Workflow.Entities.BasicData;
using System.Threading.Tasks;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IRequestTypeRepo
    {
        Task<WfRequestType> GetById(int id);
    }
}
