/*
 * Contract for fingerprint requests: paged listing, several read shapes (plain, detailed, with
 * navigation, a combined total-details model, and without signatures), saving, removing,
 * cancelling with the acting user and date, and reading the closing month and year. It inherits
 * ILogData and ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IFingerPrintRequestAppService : ILogData, ISendMailData
    {
        PagingResult<FingerPrintRequestGridDto> GetAll(RequestSearchDto search);

        Task<FingerPrintRequestDto> GetById(long id);

        Task<FingerPrintRequestDto> GetDetails(long id);

        Task<FingerPrintRequestDto> GetDetailsNavigation(long id);

        FingerPrintTotalDetailsModelForFront GetTotalDetailsWithNav(long id);

        FingerPrintRequestDto GetWithOutSigById(long id);

        /// <summary>
        /// The parameter is named permissionRequest but carries a FingerPrintRequestDto; id
        /// defaults to 0.
        /// </summary>
        Task SaveFingerPrintRequest(FingerPrintRequestDto permissionRequest, long id = 0);

        ClosingYearandMonth GetClosingMonthAndYear();

        Task<int> Remove(long id, int actionBy);

        void CancelRequest(long id, int actionBy, DateTime actionDate);


    }
}
