/*
 * Contract for signatures on change-day-off requests: a save returning an int, signatures for a
 * user's search as a plain list rather than a paged result, one signature by id, all signatures
 * for a request with navigation data, and history for a search or an employee.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRrequests
{
    public interface IChangeDayOffRequestSignatureAppService : ILogData, ISendMailData
    {
        int SaveSignature(ChangeDayoffRequestSignatureDto dto);

        List<ChangeDayoffRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search);

        ChangeDayoffRequestSignatureDto GetSignatureById(long permissionRequestSignatureId);

        Task<List<ChangeDayoffRequestSignatureWithNavigationDto>> GetChangeDayOffRequestSignatures(long id);

        List<ChangeDayoffRequestSignatureDto> GetRequestHistory(RequestSearchDto requestSearchModel);

        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);

    }
}
