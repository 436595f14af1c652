/*
 * Contract for signatures on fingerprint requests: a synchronous save returning an int, paged
 * signatures for a user's search, one signature by id, all signatures of a request, and history
 * lists for a search or for one employee. It inherits ILogData and ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IFingerPrintRequestSignaturesAppService : ILogData, ISendMailData
    {
        int SaveSignature(FingerPrintRequestSignatureDto dto);

        PagingResult<FingerPrintRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search);

        FingerPrintRequestSignatureDto GetSignatureById(long permissionRequestSignatureId);

        Task<List<FingerPrintRequestSignatureDto>> GetFingerPrintRequestSignature(long id);

        List<FingerPrintRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel);

        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);

    }
}
