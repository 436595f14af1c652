/*
 * Contract for signatures on permission requests: a synchronous save returning an int, paged and
 * single reads, all signatures for one request, request history for a search or an employee, and a
 * parameterless method for emailing employees after HR approval. It inherits ILogData and
 * ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IPermissionRequestSignaturesAppService : ILogData, ISendMailData
    {
        int SaveSignature(PermissionRequestSignatureDto dto);

        PagingResult<PermissionRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search);

        PermissionRequestSignatureDto GetSignatureById(long permissionRequestSignatureId);

        Task<List<PermissionRequestSignatureDto>> GetPermissionRequestsSignatures(long id);

        List<PermissionRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel);

        void SendEmailToEmployeeAfterHrApproved();

        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);

    }
}
