/*
 * Service contract for compensation requests tied to a rest day: paged grid listing, reads by id
 * with signatures, without them or with navigation data, save, remove, cancel, and lookups of
 * allowance types and dependency options. Implementers must also provide the members of ILogData
 * and ISendMailData, which it inherits.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface ICompensationDayOfRequestAppService : ILogData, ISendMailData
    {
        PagingResult<CompensationRequestForADayOfRestGridDto> GetAll(RequestSearchDto search);

        Task<CompensationRequestForADayOfRestDto> GetById(long id);

        Task<CompensationRequestForADayOfRestDto> GetDetailsWithNavigation(long id, bool isMobile = false);

        CompensationRequestForADayOfRestDto GetWithOutSigById(long id);

        /// <summary>
        /// The id parameter defaults to 0, so callers may leave it out.
        /// </summary>
        Task SaveCompensationDayOfRequest(CompensationRequestForADayOfRestDto compensationRequestForADayOfRest, long id = 0);

        int Remove(long id, int actionBy);

        void CancelRequest(long id, int actionBy, DateTime actionDate);

        /// <summary>
        /// Both arguments are nullable, so callers may pass no date or no employee.
        /// </summary>
        List<CompensationAllowanceTypeDto> GetCompensationAllowanceTypeByDate(DateTime? requestDate, int? employeeCode);

        Task<CompensationRequestForADayOfRestDto> GetDetails(long id, bool isMobile = false);
        List<LookupDto> GetCompensationReqForADayOfRestDependOn();
    }
}
