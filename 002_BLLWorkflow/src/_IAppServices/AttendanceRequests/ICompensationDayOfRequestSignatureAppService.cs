/*
 * Contract for signatures on rest-day compensation requests: saving a signature, paging or
 * fetching signatures, request history for a search or for one employee, and an attempt to save a
 * final signature. Implementers must also meet ILogData and ISendMailData.
 */
using Dapper;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface ICompensationDayOfRequestSignatureAppService : ILogData, ISendMailData
    {
        Task<int> SaveSignature(CompensationRequestForADayOfRestSignatureDto dto);

        PagingResult<CompensationRequestForADayOfRestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search);

        CompensationRequestForADayOfRestSignatureDto GetSignatureById(long compensationRequestSignatureId);

        Task<List<CompensationRequestForADayOfRestSignatureDto>> GetCompensationRequestsSignatures(long id);

        List<CompensationRequestForADayOfRestDto> GetRequestHistory(RequestSearchDto requestSearchModel);

        /// <summary>
        /// Takes int ids, unlike the long ids used by the other members here, and returns an int.
        /// </summary>
        int TrySaveFinalSignature(int CompensationRequestForADayOfRestId, int CurrentUserCode);

        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);


    }
}
