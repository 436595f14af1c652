/*
 * Contract for final-stage signatures on rest-day compensation requests: saving one with an int
 * result, paging those matching a user's search, reading one by id, listing all for a request, and
 * reading one with its details. It inherits ILogData and ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface ICompensationDayOfRequestFinalSignatureAppService : ILogData, ISendMailData
    {
        Task<int> SaveFinalSignature(CompensationRequestFinalDayRestSignatureDto dto);

        PagingResult<CompensationRequestFinalDayRestSignatureGridDto> GetRequestFinalSignaturesByUser(RequestSearchDto search);

        CompensationRequestFinalDayRestSignatureDto GetFinalSignatureById(long permissionRequestSignatureId);

        Task<List<CompensationRequestFinalDayRestSignatureDto>> GetCompensationRequestsFinalSignatures(long id);

        Task<CompensationRequestFinalDayRestSignatureDto> GetFinalSigWithDetails(long finalSigId);
    }
}
