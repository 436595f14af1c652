/*
 * Service contract for time-permission requests: paged listing, several read shapes, single and
 * batch saving, saving from a mission request, removal, cancellation, a budget-overload check, and
 * lookups of appraisal-linked permission types and of permission times for an employee on a date.
 * It inherits ILogData and ISendMailData.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IPermissionRequestAppService : ILogData, ISendMailData
    {
        PagingResult<PermissionRequestGridDto> GetAll(RequestSearchDto search);

        PermissionRequestDto GetById(long id);

        PermissionRequestDetailsDto GetDetails(long id);

        PermissionRequestDto GetDetailsNavigation(long id);

        PermissionRequestDto GetWithOutSigById(long id);

        void SavePermissionRequest(PermissionRequestDto permissionRequest, long id = 0);
        /// <summary>
        /// Batch counterpart of SavePermissionRequest; it takes no id, so there is no per-item id
        /// argument here.
        /// </summary>
        void SaveListPermissionRequest(List<PermissionRequestDto> permissionRequest);

        Task<int> Remove(long id, int actionBy);

        void CancelRequest(long id, int actionBy, DateTime actionDate);

        PermissionCustomDetailDto GetDetailsForSaveNavigation(long id);

        PermissionReqDetailEmpInfoDto GetDetailsWithEmployeeINfoNavigation(long id);

        /// <summary>
        /// Takes the same DTO as SavePermissionRequest and returns a bool, so a caller can run the
        /// check on a request before saving it.
        /// </summary>
        bool CheckPermissionRequestIsOverloadBudget(
            PermissionRequestDto permissionRequest);

        void SavePermissionRequestFromMission(MissionRequestDto model);
        List<TimePermissionsTypeDto> GetTimePermissionsTypeEffectInAppraisal();

        List<LookupDto> GetPermissionRequestTime(DateTime requestDate,int empCode);

        /// <summary>
        /// comeLateOrOutEarly is a byte selector; the values it accepts are set by the
        /// implementation, not by this contract.
        /// </summary>
        PermissionFromToTimeAttendanceDto GetPermissionFromToTimeAttendance(DateTime requestDate, int empCode, byte comeLateOrOutEarly);
    }
}
