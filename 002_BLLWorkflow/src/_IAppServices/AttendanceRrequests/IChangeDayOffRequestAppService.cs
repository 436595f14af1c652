/*
 * Contract for change-day-off requests: paged listing, reads by id with or without signatures,
 * save with an id defaulting to 0, remove, and cancel stamped with the acting user and date. It
 * inherits ILogData and ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.ExtensionMethods.Paging;
using System;

namespace BLL.Workflow._IAppServices.AttendanceRrequests
{
    public interface IChangeDayOffRequestAppService : ILogData, ISendMailData
    {
        PagingResult<ChangeDayOffRequestGridDto> GetAll(RequestSearchDto search);

        ChangeDayoffRequestDto GetById(long id);

        ChangeDayoffRequestDto GetDetails(long id);

        ChangeDayoffRequestDto GetWithOutSigById(long id);

        void SaveChangeDayOffRequest(ChangeDayoffRequestDto penaltyRequest, long id = 0);

        int Remove(long id, int actionBy);

        void CancelRequest(long id, int actionBy, DateTime actionDate);

    }
}
