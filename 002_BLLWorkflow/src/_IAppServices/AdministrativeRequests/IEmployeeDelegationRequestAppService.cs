/*
 * Declares how delegation requests, held as master requests, are read, added and removed, and how
 * a delegation id leads to its master request code.
 */
using Models.Workflow;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IEmployeeDelegationRequestAppService : ILogData, ISendMailData
    {
        Task<WfMasterRequestDto> GetById(int id);
        Task<int> Remove(int id, int actionBy);
        int Add(WfMasterRequestDto model);
        int GetMasterRequestCodeByDelegationId(int delegationId);
    }
}
