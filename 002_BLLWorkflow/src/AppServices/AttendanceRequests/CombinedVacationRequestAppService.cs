/*
 * Builds read models for a combined vacation request, in which several VacationRequest rows share
 * one UnitNumber and are shown as one request. Each method loads the request by id through the
 * unit of work and throws NotExistException when nothing is found. It then maps the entity with
 * AutoMapper, loads the sibling rows for the same UnitNumber and turns them into
 * CombinedVacationsRequestDetailDto items. GetDetails is the fullest view: it adds employee,
 * replacement, approval, date range, balance and file data, localised by the current application
 * language, and hides balances from a replacement employee. The other three methods return lighter
 * views with fewer lookups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.AppServices.Attendance;
using BLL.Workflow.Helper;
using BLL.Workflow.RulesManagers.AttendanceRejectionCheckers;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.Resource;
using SST.ArchitectureBase;
using SST.ArchitectureBase.BLL.Consts;
using SST.Exceptions;


namespace BLL.Workflow.AppServices.AttendanceRequests
{
    public partial class CombinedVacationRequestAppService : WFCommonRequestFunctions, ICombinedVacationRequestAppService, ILogData, ISendMailData
    {
        /// <summary>
        /// Assembles the full view of a combined request for the user actionBy. Names switch
        /// between Arabic and English fields by
        /// ApplicationContext.AppConfiguration.CurrentLanguage, and the date range and day total
        /// come from all rows sharing the request's UnitNumber, not only the row with this id.
        /// </summary>
        public async Task<CombinedVacationRequestDto> GetDetails(long id, int actionBy, bool isMobile = false)
        {
            // The id picks one row of the combined request; its UnitNumber is what later pulls in
            // all the other rows.
            VacationRequest entityInSystem = _unitOfWork.CombinedVacationRequestRepo.GetById(id);
            if (entityInSystem == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // Stays false when the request has no replacement employee, so the signature lookup
            // only runs when a replacement code is set.
            bool isReplacement = false;
            if (entityInSystem.ReplacementEmployeeCode != null)
            {
                isReplacement = _unitOfWork.CombinedVacationsRequestSignatureRepo
                    .CheckIsReplacementEmployee(actionBy, id);
            }

           // Vacation type and mission place lists are loaded once here and searched in memory for
           // every detail row below, rather than queried per row.
           var VRVacationType = _unitOfWork.WfCommenRepo.GetVacationType();
           var VRMissionPlace = _unitOfWork.WfCommenRepo.GetMissionPlace();

            // Employee info is mapped to EmployeeInfoOutPutDto so position, section, department
            // and location names can be copied into the result.
            var empInfoOrigin = _unitOfWork.EmployeeRepo
               .GetEmployeeInfo(entityInSystem.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            EmployeeInfoOutPutDto empInfo = _mapper.Map<EmployeeInfoOutPutDto>(empInfoOrigin);

            Employee replacementEmployeeInfo = new Employee();
            // With no replacement code, GetValueOrDefault passes 0 to the lookup. The result is
            // then not used, because ReplacementEmployeeName below is only filled when
            // ReplacementEmployeeCode is not null.
            replacementEmployeeInfo = _unitOfWork.EmployeeRepo.GetById(entityInSystem.ReplacementEmployeeCode.GetValueOrDefault());

            var resultDto = _mapper.Map<CombinedVacationRequestDto>(entityInSystem);

            // Every VacationRequest row sharing this UnitNumber, including the requested one.
            // These rows drive the date range, the day total and the detail list.
            List<VacationRequest> combinedDetails = _unitOfWork.CombinedVacationRequestRepo
                .CombinedVacationsRequestDetails(entityInSystem.UnitNumber);

            var requestsFiles = new List<RequestsFileDto>();
            // Attachments are keyed by UnitNumber and the AttendanceVacationRequest source, so all
            // rows of the combined request share one file list.
            var requestsFilesEntity = GetRequestsFiles(entityInSystem.UnitNumber, (int)RequestSource.AttendanceVacationRequest);
            requestsFiles = _mapper.Map<List<RequestsFileDto>>(requestsFilesEntity);

            // Earliest FromDate among the rows. For example, rows starting on the 3rd and the 10th
            // give the 3rd.
            var minDate = combinedDetails
                .Select(p=>p.FromDate)
                .Min();
            DateUtilities.ConvertDateToHijri(minDate);

            // Takes the smallest ToDate among the rows. Together with minDate it forms the period
            // passed to the balance lookup below.
            var maxDate = combinedDetails
                .Select(p => p.ToDate).Min();
            DateUtilities.ConvertDateToHijri(maxDate);

            // Returns the current balances (Anual, DayOff, Other, Holiday), the matching "After"
            // values and the ShowEstimatedBalance flag. These fill the two
            // VacationBalanceDetailsDto objects in the result.
            var vacationBalancesAndEmpInfo = GetEmployeeDetailsAndVacationBalance(actionBy,
                entityInSystem.EmployeeId, entityInSystem.AddDate, minDate, maxDate, entityInSystem.UnitNumber);

            // The result is built by hand instead of from the mapped entity. HaveAnyApproval is
            // true once any signature is Agree or Approved. FromDate and ToDate span all rows, so
            // rows covering the 1st to the 5th and the 10th to the 12th give the 1st to the 12th.
            // VacationTypeName and MissionPlaceName come out null when no list entry matches, and
            // MissionPlaceName is also null when the row has no code.
            CombinedVacationRequestDto dto = new CombinedVacationRequestDto
            {
                EmployeeId = entityInSystem.EmployeeId,
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? entityInSystem.EmployeeCodeNavigation.ArabicName : entityInSystem.EmployeeCodeNavigation.Name,
                AddByName = ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? entityInSystem.CreatedByNavigation.Arabic_Name : entityInSystem.CreatedByNavigation.Name,
                PositionName = ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? empInfo.PositionNameAr : empInfo.PositionName,
                SectionName = empInfo.SectionName,
                DepartmentName = empInfo.DepartmentName,
                LocationName = empInfo.LocationName,
                HaveAnyApproval = entityInSystem.VacationRequestSignatures
                    .Any(s => s.Approved == (int)ApprovedRequest.Agree || s.Approved == (int)ApprovedRequest.Approved),
                AddDate = entityInSystem.AddDate,
                AddDateHijri = entityInSystem.AddDateHijri,
                Hrapproval = entityInSystem.Hrapproval,
                HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? entityInSystem.HRApprovalStatusNavigation.RequestStatusName : entityInSystem.HRApprovalStatusNavigation.RequestStatusNameEn,
                DepartmentApproval = entityInSystem.DepartmentApproval,
                HrapprovalDate = entityInSystem.HrapprovalDate,
                HrapprovalComment = entityInSystem.HrapprovalComment,
                MainType = entityInSystem.MainType,
                Status = entityInSystem.Status,
                CurrentBalance = entityInSystem.CurrentBalance,
                NewBalance = entityInSystem.NewBalance,
                HrapprovalDateHijri = entityInSystem.HrapprovalDateHijri,
                SalaryAdvanceRequired = entityInSystem.SalaryAdvanceRequired,
                AirTicketRequired = entityInSystem.AirTicketRequired,
                VisaRequired = entityInSystem.VisaRequired,
                UnitNumber = entityInSystem.UnitNumber,
                IsHaveDisclaimer = entityInSystem.IsHaveDisclaimer,
                ReplacementEmployeeCode = entityInSystem.ReplacementEmployeeCode,
                DisclaimerSignatureDate = entityInSystem.DisclaimerSignatureDate,
                DisclaimerSignatureDateHijri = entityInSystem.DisclaimerSignatureDateHijri,
                ReplacementEmployeeName = entityInSystem.ReplacementEmployeeCode != null
                    ? ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? replacementEmployeeInfo.ArabicName : replacementEmployeeInfo.Name
                    : null,
                Comment = entityInSystem.Comment,
                FromDate = combinedDetails.Select(p=>p.FromDate).Min(),
                ToDate = combinedDetails.Select(p => p.ToDate).Max(),
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? entityInSystem.WfRequestStatus.RequestStatusName : entityInSystem.WfRequestStatus.RequestStatusNameEn,
                Canceled = entityInSystem.Canceled ?? false,
                DaysCount = (byte)combinedDetails.Sum(p => p.DaysCount),

                VacationCurrentBalance = new VacationBalanceDetailsDto
                {
                    Annual = vacationBalancesAndEmpInfo.Anual,
                    Dayoff = vacationBalancesAndEmpInfo.DayOff,
                    OtherBalance = vacationBalancesAndEmpInfo.Other,
                    Holidays = vacationBalancesAndEmpInfo.Holiday
                },
                ShowEstimatedBalance = vacationBalancesAndEmpInfo.ShowEstimatedBalance,
                VacationEstimatedBalance = new VacationBalanceDetailsDto
                {
                    Annual = vacationBalancesAndEmpInfo.AnualAfter,
                    Dayoff = vacationBalancesAndEmpInfo.DayOffAfter,
                    OtherBalance = vacationBalancesAndEmpInfo.OtherAfter,
                    Holidays = vacationBalancesAndEmpInfo.HolidayAfter
                },
                CombinedVacationsRequestDetails = combinedDetails.Select(s=> new CombinedVacationsRequestDetailDto
                {
                    VacationRequestId = (int)s.VacationRequestId,
                    VacationTypeId = s.VacationTypeId,
                    VacationTypeName =   VRVacationType.Where(p => p.VacationCode == s.VacationTypeId).Select(p => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault(),
                    DaysCount = s.DaysCount,
                    FromDate = s.FromDate,
                    ToDate = s.ToDate,
                    FromDateHijri = s.FromDateHijri,
                    ToDateHijri = s.ToDateHijri,
                    TimeFrom = s.TimeFrom,
                    TimeTo = s.TimeTo,
                    ShowVacationTime = s.ShowVacationTime,
                    MissionPlace = s.MissionPlace,
                    MissionPlaceCode = s.MissionPlaceCode,
                    MissionPlaceName = s.MissionPlaceCode != null ? VRMissionPlace
                        .Where(p => p.MissionPlaceCode == s.MissionPlaceCode)
                        .Select(p => ApplicationContext.AppConfiguration.CurrentLanguage ==Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault() : null,
                    PYear = s.Pyear,
                    Period = s.Period
                }).ToList(),
                RequestsFiles = requestsFiles
            };
            // The day total set in the initializer is reset here and summed again in the loop
            // below. For example, rows of 5 and 3 days give 8.
            dto.DaysCount = 0;
            foreach (var item in dto.CombinedVacationsRequestDetails)
            {
                // Looks up the detail by VacationRequestId. When ids are distinct within the unit,
                // this finds the same item the loop is on.
                var details = dto.CombinedVacationsRequestDetails.FirstOrDefault(p => p.VacationRequestId == item.VacationRequestId);
                if (details != null)
                {
                    // The string copies turn a null MissionPlaceCode or Period into "0" through
                    // GetValueOrDefault, not into an empty value.
                    details.MissionPlaceCodeStr = item.MissionPlaceCode.GetValueOrDefault().ToString();
                    details.PeriodStr = item.Period.GetValueOrDefault().ToString();
                    dto.DaysCount += item.DaysCount;
                }
            }
            // A replacement employee viewing the request gets no balance data. Both balance
            // objects and both balance numbers are cleared after everything else has been filled.
            if (isReplacement)
            {
                dto.VacationCurrentBalance = null;
                dto.VacationEstimatedBalance = null;
                dto.CurrentBalance = null;
                dto.NewBalance = null;
            }
            return dto;
        }

        /// <summary>
        /// A lighter view with localised type and mission place names and attachments, but no
        /// employee, approval or balance data.
        /// </summary>
        public async Task<CombinedVacationRequestDto> GetById(long id)
        {
            VacationRequest entityInSystem = _unitOfWork.CombinedVacationRequestRepo.GetById(id);
            if (entityInSystem == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // Most header fields come from the AutoMapper profile for VacationRequest; only the
            // detail list, day total and files are set by hand afterwards.
            var dto = _mapper.Map<CombinedVacationRequestDto>(entityInSystem);

            List<VacationRequest> combinedDetails = _unitOfWork.CombinedVacationRequestRepo
                .CombinedVacationsRequestDetails(entityInSystem.UnitNumber);
            // Loaded once and searched in memory per detail row, as in GetDetails.
            var VRVacationType = _unitOfWork.WfCommenRepo.GetVacationType();
            var VRMissionPlace = _unitOfWork.WfCommenRepo.GetMissionPlace();

            // The detail projection matches the one in GetDetails, including the null name when a
            // type or mission place code has no match.
            dto.CombinedVacationsRequestDetails = combinedDetails.Select(s=> new CombinedVacationsRequestDetailDto
            {
                VacationRequestId = (int)s.VacationRequestId,
                VacationTypeId = s.VacationTypeId,
                VacationTypeName = VRVacationType.Where(p => p.VacationCode == s.VacationTypeId).Select(p => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault(),
                DaysCount = s.DaysCount,
                FromDate = s.FromDate,
                ToDate = s.ToDate,
                FromDateHijri = s.FromDateHijri,
                ToDateHijri = s.ToDateHijri,
                TimeFrom = s.TimeFrom,
                TimeTo = s.TimeTo,
                ShowVacationTime = s.ShowVacationTime,
                MissionPlace = s.MissionPlace,
                MissionPlaceCode = s.MissionPlaceCode,
                MissionPlaceName = s.MissionPlaceCode != null ? VRMissionPlace
                        .Where(p => p.MissionPlaceCode == s.MissionPlaceCode)
                        .Select(p => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault() : null,
                PYear = s.Pyear,
                Period = s.Period
            }).ToList();

            // Adds each row's days to whatever DaysCount the mapper produced. The loop also fills
            // the string forms of the mission place code and period, with null becoming "0".
            foreach (var item in dto.CombinedVacationsRequestDetails)
            {
                dto.DaysCount += item.DaysCount;
                dto.CombinedVacationsRequestDetails.FirstOrDefault(p => p.VacationRequestId == item.VacationRequestId).MissionPlaceCodeStr = item.MissionPlaceCode.GetValueOrDefault().ToString();
                dto.CombinedVacationsRequestDetails.FirstOrDefault(p => p.VacationRequestId == item.VacationRequestId).PeriodStr = item.Period.GetValueOrDefault().ToString();
            }


            // Attachments are looked up by the mapped UnitNumber, which is the same key used for
            // the detail rows.
            var requestsFiles = new List<RequestsFileDto>();
            var requestsFilesEntity = GetRequestsFiles(dto.UnitNumber, (int)RequestSource.AttendanceVacationRequest);
            requestsFiles = _mapper.Map<List<RequestsFileDto>>(requestsFilesEntity);
            dto.RequestsFiles = requestsFiles;
            return dto;
        }

        /// <summary>
        /// Loads the request through the repository's cancel-specific query and builds the detail
        /// rows without type or mission place names.
        /// </summary>
        public async Task<CombinedVacationRequestDto> GetByIdForCancel(long id)
        {
            // A missing request raises the same NotExistException as the other loaders.
            var entityInSystem = _unitOfWork.CombinedVacationRequestRepo.GetByIdForCancel(id);
            if (entityInSystem == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var resultDto = _mapper.Map<CombinedVacationRequestDto>(entityInSystem);

            List<VacationRequest> combinedDetails = _unitOfWork.CombinedVacationRequestRepo
               .CombinedVacationsRequestDetails(entityInSystem.UnitNumber);

            // The same per-row fields as the other views, minus VacationTypeName and
            // MissionPlaceName, so no lookup lists are needed here.
            resultDto.CombinedVacationsRequestDetails = combinedDetails.Select(s=> new CombinedVacationsRequestDetailDto
            {
                VacationRequestId = (int)s.VacationRequestId,
                VacationTypeId = s.VacationTypeId,
                DaysCount = s.DaysCount,
                FromDate = s.FromDate,
                ToDate = s.ToDate,
                FromDateHijri = s.FromDateHijri,
                ToDateHijri = s.ToDateHijri,
                TimeFrom = s.TimeFrom,
                TimeTo = s.TimeTo,
                ShowVacationTime = s.ShowVacationTime,
                MissionPlace = s.MissionPlace,
                MissionPlaceCode = s.MissionPlaceCode,
                PYear = s.Pyear,
                Period = s.Period
            }).ToList();

            // Adds each row's days to the mapped DaysCount and sets the "0"-defaulted string forms
            // of the mission place code and period, in the same way GetById does.
            foreach (var item in resultDto.CombinedVacationsRequestDetails)
            {
                resultDto.DaysCount += item.DaysCount;
                resultDto.CombinedVacationsRequestDetails.FirstOrDefault(p => p.VacationRequestId == item.VacationRequestId).MissionPlaceCodeStr = item.MissionPlaceCode.GetValueOrDefault().ToString();
                resultDto.CombinedVacationsRequestDetails.FirstOrDefault(p => p.VacationRequestId == item.VacationRequestId).PeriodStr = item.Period.GetValueOrDefault().ToString();
            }


            // Attachments are read and mapped here, but the result returned below is built only
            // from the header and the detail rows.
            var requestsFiles = new List<RequestsFileDto>();
            var requestsFilesEntity = GetRequestsFiles(resultDto.UnitNumber, (int)RequestSource.AttendanceVacationRequest);
            requestsFiles = _mapper.Map<List<RequestsFileDto>>(requestsFilesEntity);

            return resultDto;
        }
        /// <summary>
        /// A synchronous loader built on the repository's GetWithOutSigById query. It returns the
        /// mapped header with raw detail rows only: no names, no day total and no files.
        /// </summary>
        public CombinedVacationRequestDto GetWithOutSigById(long id)
        {
            // The NotExistException check below applies to this query in the same way as to the
            // other loaders.
            VacationRequest entityInSystem = _unitOfWork.CombinedVacationRequestRepo.GetWithOutSigById(id);
            if (entityInSystem == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var dto = _mapper.Map<CombinedVacationRequestDto>(entityInSystem);

            List<VacationRequest> combinedDetails = _unitOfWork.CombinedVacationRequestRepo
                .CombinedVacationsRequestDetails(entityInSystem.UnitNumber);

            // Detail rows are copied field by field. MissionPlaceCodeStr and PeriodStr are left
            // unset because this method has no string-filling loop.
            dto.CombinedVacationsRequestDetails = combinedDetails.Select(s => new CombinedVacationsRequestDetailDto
            {
                VacationRequestId = (int)s.VacationRequestId,
                VacationTypeId = s.VacationTypeId,
                DaysCount = s.DaysCount,
                FromDate = s.FromDate,
                ToDate = s.ToDate,
                FromDateHijri = s.FromDateHijri,
                ToDateHijri = s.ToDateHijri,
                TimeFrom = s.TimeFrom,
                TimeTo = s.TimeTo,
                ShowVacationTime = s.ShowVacationTime,
                MissionPlace = s.MissionPlace,
                MissionPlaceCode = s.MissionPlaceCode,
                PYear = s.Pyear,
                Period = s.Period
            }).ToList();
            // DaysCount here is whatever the mapper produced, because no loop adds the rows' days.
            return dto;
        }
    }
}
