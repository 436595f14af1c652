/*
 * Builds overtime requests for the workflow's add, edit and sign screens, and bulk-creates them
 * from an uploaded Excel sheet. Most values come from configuration parameters read through the
 * unit of work, from employee and track lookups, and from overtime types resolved by code or
 * computed by GetOverTimeFactor. PrepareOverTimeRequest is the entry point for forms: it fills the
 * closing-period MinDate and MaxDate, then delegates to the add or edit preparer. UploadFile opens
 * the workbook, validates every row first and saves rows only when validation reported no errors.
 * An hourly salary is derived in several places as basic salary divided by configured monthly
 * working days and then by daily working hours.
 */
#region

using System.Threading.Tasks;
using BLL.Workflow._IAppServices;
using Models.Workflow.AdministrativeRequests.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using IRepositories = DAL.Workflow.IRepositories;
using Microsoft.Extensions.Logging;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using OfficeOpenXml;
using DALTATO.ArchitectureBase.Exceptions;
using DALTATO.ArchitectureBase.Timing;
using DALTATO.ArchitectureBase.UOW;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods.String;
using DALTATO.Exceptions;

#endregion

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public partial class OverTimeRequestAppService : WFCommonRequestFunctions, IOverTimeRequestAppService, ILogData, ISendMailData
    {

        /// <summary>
        /// Maps a request, the employee and the signer into the placeholder values for a
        /// notification template. With several recipients the receiver name is the generic plural
        /// ("All" and its Arabic counterpart), with exactly one it is that person's names, and with
        /// none it is empty. The signatory comes from currentEmployee when one is given, otherwise
        /// from securityUser. Request dates are formatted year-first for the Arabic field and
        /// day-first for the English one.
        /// </summary>
        private static OverTimeRequestFields GetTemplateFields(string signatureLink, OverTimeRequestDto overTimeRequest,
            List<EmployeeDto> lstMailAddresses, EmployeeInfo employee, SecurityUser securityUser,
            Employee currentEmployee)
        {
            string receiverUserNameAr;
            string receiverUserNameEn;
            if (lstMailAddresses.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverUserNameAr = string.Empty;
                receiverUserNameEn = string.Empty;
            }

            return new OverTimeRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = overTimeRequest.RequestDate.ToString("yyyy-MM-dd"),
                RequestDateEn = overTimeRequest.RequestDate.ToString("dd-MM-yyyy"),
                TotalMinutes = overTimeRequest.MinutesCount.ToString(),
                TotalHours = overTimeRequest.HoursCount.ToString(),
                SignatoryName = currentEmployee != null ? currentEmployee.Name : securityUser.Name,
                SignatoryNameAr = currentEmployee != null ? currentEmployee.ArabicName : securityUser.Arabic_Name,
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink
            };
        }

        /// <summary>
        /// Returns true only when the WFChangeOvertimeTrack flag is on and hourCount is strictly
        /// above the configured threshold. For example, with the flag on and a threshold of 4, 5
        /// hours gives true and exactly 4 gives false. A null hourCount makes the lifted comparison
        /// false, and Convert.ToBoolean turns a null flag value into false.
        /// </summary>
        public bool CheckOverTimeHoursForChangeTrack(double? hourCount)
        {
            var overtimeTrackConfig = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFChangeOvertimeTrack")));
            var overtimeHoursCountTrackConfig = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFOverTimeHoursCountForChangeTrack")));
            if (overtimeTrackConfig && hourCount > overtimeHoursCountTrackConfig)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Either mode produces a DTO with MinDate and MaxDate set from the closing period. The
        /// order differs between modes on purpose.
        /// </summary>
        public OverTimeRequestDto PrepareOverTimeRequest(long? id, int currentUserCode, DateTime clientDateTime)
        {
            var overTimeRequest = new OverTimeRequestDto();
            if (id != null) // Edit Mode
            {
                // The edit preparer returns a new DTO that replaces the empty one, so the period
                // bounds must be set after it.
                overTimeRequest = PrepareOverTimeRequestForEdit((long)id, currentUserCode);
                SetMinAndMaxDate(overTimeRequest);
            }
            else // Add Mode
            {
                // The bounds are set before the add preparer because it compares the client date
                // against MinDate and MaxDate.
                SetMinAndMaxDate(overTimeRequest);
                overTimeRequest = PrepareOverTimeRequestForAdd(clientDateTime, overTimeRequest, currentUserCode);
            }
            
            // Salary details are loaded only when an employee is linked. In add mode EmployeeId is
            // 0 when the user has no employee code.
            if (overTimeRequest.EmployeeId > 0)
                overTimeRequest.SalaryDetails = _mapper.Map<List<SalaryItemDto>>(_unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(overTimeRequest.EmployeeId,ApplicationContext.AppConfiguration.CurrentLanguage));

            return overTimeRequest;
        }

        /// <summary>
        /// Fills a new request with today's dates, pending approval states, the creator's audit
        /// fields, the employee's section, track and cost center, and an overtime type with its
        /// display name. Expects MinDate and MaxDate to be set already.
        /// </summary>
        public OverTimeRequestDto PrepareOverTimeRequestForAdd(DateTime clientDateTime, OverTimeRequestDto overTimeRequest, int currentUserCode)
        {
            overTimeRequest.RequestDate = clientDateTime.Date;
            overTimeRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);

            bool dependsOnTheMonthOfClosure = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFDependsOnTheMonthOfClosure")));
            bool displayRequestDateTo = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFDisplayOverTimeRequestToDate")));
            int methodOFCalculateOvertime = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFMethodOFCalculateOvertime")));
            // Both ends are inclusive, and the full clientDateTime, including its time of day, is
            // compared against the bounds.
            bool isDateInsidePeriod = overTimeRequest.MinDate <= clientDateTime && clientDateTime <= overTimeRequest.MaxDate;
            // If closing-month checks are off, or today lies inside the open period, both the from
            // and to dates become today. If the date is outside the period, only the to date is
            // defaulted, and only when the to-date field is hidden. Otherwise RequestDateTo keeps
            // its default value for the user to fill in.
            if (!dependsOnTheMonthOfClosure || isDateInsidePeriod)
            {
                overTimeRequest.RequestDate = clientDateTime.Date;
                overTimeRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                overTimeRequest.RequestDateTo = clientDateTime.Date;
                overTimeRequest.RequestDateToHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            }
            else if (!displayRequestDateTo)
            {
                overTimeRequest.RequestDateTo = clientDateTime.Date;
                overTimeRequest.RequestDateToHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            }

            // A user with no linked employee gets EmployeeId 0. The section lookup below still
            // runs with code 0, while the track and cost center lookups are skipped.
            Int32? employeeCode = _unitOfWork.SecurityUserRepo.GetEmployeeCodeByUserId(currentUserCode);
            overTimeRequest.MainType = (byte)EmployeeRequestApprovalEnum.Pending;
            overTimeRequest.DepartmentApproval = (byte)EmployeeRequestApprovalEnum.Pending;
            overTimeRequest.HRApproval = (byte)EmployeeRequestApprovalEnum.Pending;
            overTimeRequest.RecordAddBy = currentUserCode;
            overTimeRequest.RecordAddDate = clientDateTime;
            overTimeRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            overTimeRequest.EmployeeId = employeeCode.GetValueOrDefault();
           
                
            overTimeRequest.SectionCode = _unitOfWork.EmployeeRepo.GetEmployeeSectionCode(employeeCode.GetValueOrDefault());
            if (employeeCode != null)
            {
                WfTrack track = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackReturnTrack(employeeCode.GetValueOrDefault(), (int)RequestTypeEnum.OverTimeRequest);
                overTimeRequest.TrackName = track?.TrackName;
                // Without a matching overtime track, TrackName stays null and TrackCode falls back
                // to 0.
                overTimeRequest.TrackCode = track?.TrackId ?? 0;
                overTimeRequest.CostCenter = _unitOfWork.EmployeeRepo.GetEmployeeCostCenter(employeeCode.GetValueOrDefault());
            }

               
            OverTimeTypeDto overTimeTypeDto = new OverTimeTypeDto();
            // No type is resolved without an employee, so the name below comes from an empty
            // OverTimeTypeDto.
            if (overTimeRequest.EmployeeId > 0)
            {
                // A missing or zero type code is treated as "not chosen". The type is then
                // computed from the employee, date and time range using the configured calculation
                // method. Otherwise the stored type is loaded by its code.
                if (overTimeRequest.OvertimeTypeCode == null ||
                    overTimeRequest.OvertimeTypeCode == 0)
                {
                    overTimeTypeDto = GetOverTimeFactor(overTimeRequest.EmployeeId, overTimeRequest.RequestDate, overTimeRequest.TimeFrom,
                        overTimeRequest.TimeTo, overTimeRequest.IsNextDay, methodOFCalculateOvertime, true);
                    overTimeRequest.OvertimeTypeCode = overTimeTypeDto.OvertimeTypeCode;
                }
                else
                {
                    OvertimeType overTimeType = _unitOfWork.OverTimeTypeRepo.GetById((Int32)overTimeRequest.OvertimeTypeCode);
                    overTimeTypeDto = _mapper.Map<OverTimeTypeDto>(overTimeType);
                }
            }

            overTimeRequest.OverTimeTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                ? overTimeTypeDto?.Arabic_Name
                : overTimeTypeDto?.Name;
            return overTimeRequest;
        }

        /// <summary>
        /// Loads a stored request for the edit form and marks it read-only in some cases. It then
        /// fills the overtime type, factor, hourly salary and, for callout overtime, the matching
        /// callout id.
        /// </summary>
        public OverTimeRequestDto PrepareOverTimeRequestForEdit(long id, int currentUserCode)
        {
            OverTimeRequest Overtimerequest = _unitOfWork.OverTimeRequestRepo.GetById(id);

            int methodOFCalculateOvertime = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFMethodOFCalculateOvertime")));
            OverTimeRequestDto overTimeRequest = _mapper.Map<OverTimeRequestDto>(Overtimerequest);
            // Editing is blocked once any signer has approved or rejected, once the overall status
            // has left Pending, or when the current user did not create the request.
            if (Overtimerequest.WfOverTimeRequestSignatures.Any(s => s.Approved == (int?)EmployeeRequestApprovalEnum.Approval ||
                                                                     s.Approved == (int?)EmployeeRequestApprovalEnum.Rejected) ||
                overTimeRequest.MainType != (byte?)EmployeeRequestApprovalEnum.Pending || overTimeRequest.RecordAddBy != currentUserCode)
            {
                overTimeRequest.CantEdit = true;
            }
            OverTimeTypeDto overTimeTypeDto = new OverTimeTypeDto();
            if (overTimeRequest.OvertimeTypeCode == null ||
                overTimeRequest.OvertimeTypeCode == 0)
            {
                overTimeTypeDto = GetOverTimeFactor(overTimeRequest.EmployeeId, overTimeRequest.RequestDate, overTimeRequest.TimeFrom,
                    overTimeRequest.TimeTo, overTimeRequest.IsNextDay, methodOFCalculateOvertime, true);
                overTimeRequest.OvertimeTypeCode = overTimeTypeDto.OvertimeTypeCode;
            }
            else
            {
                OvertimeType overTimeType = _unitOfWork.OverTimeTypeRepo.GetById((Int32)overTimeRequest.OvertimeTypeCode);
                overTimeTypeDto = _mapper.Map<OverTimeTypeDto>(overTimeType);
            }

            // Takes the first salary item whose band is Basic. When there is none, FirstOrDefault
            // yields no value and GetValueOrDefault turns it into 0, so the hourly rate becomes 0.
            var salary = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(overTimeRequest.EmployeeId,ApplicationContext.AppConfiguration.CurrentLanguage)
                .Where(p => p.BandCode == (int)BasisEnum.Basic).Select(p => p.ItemValue).FirstOrDefault();
            
            int? WFMonthelyWorkingDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFMonthelyWorkingDays")));
            int? WFDailyWorkingHours = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFDailyWorkingHours")));
            // For example, a basic salary of 6000 with 30 working days and 8 daily hours gives
            // 6000 / 30 / 8 = 25 per hour.
            double? salaryForHour = salary.GetValueOrDefault() / WFMonthelyWorkingDays / WFDailyWorkingHours;

            overTimeRequest.SalaryForHour = salaryForHour;
            overTimeRequest.Factor = overTimeTypeDto.Factor;
            overTimeRequest.OverTimeTypeName =
                ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? overTimeTypeDto.Arabic_Name
                    : overTimeTypeDto.Name;
            int WFCalloutOverTimeTypeCode = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFCalloutOverTimeTypeCode")));

            // Only callout-type requests get a CallOutId. It is found among the callout overtime
            // records for the employee and request date whose check-in and check-out pure-data ids
            // both equal the request's.
            if (overTimeRequest.OvertimeTypeCode == WFCalloutOverTimeTypeCode)
            {
                var callOut = GetCallOutOvertimeFromPureData( overTimeRequest.EmployeeId, overTimeRequest.RequestDate)
                    .Where(x => x.TimeCheckInPureDataId == overTimeRequest.TimeCheckInPureDataId && x.TimeCheckOutPureDataId == overTimeRequest.TimeCheckOutPureDataId)
                        .FirstOrDefault();
                overTimeRequest.CallOutId = callOut.CallOutId;
            }


            return overTimeRequest;
        }
        /// <summary>
        /// The open period starts on the configured start day of the closing month and ends the day
        /// before the same day one month later. For example, closing month 3 with start day 21
        /// gives day 21 of month 3 through day 20 of month 4. A start day that does not exist in
        /// the closing month makes the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        private void SetMinAndMaxDate(OverTimeRequestDto overTimeRequestDto)
        {
            int closingYear = _unitOfWork.WfCommenRepo.GetClosingYear();
            int closingMonth = _unitOfWork.WfCommenRepo.GetClosingMonth(closingYear);
            int startPeriodTransaction = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFStartPeriodTransaction")));
            DateTime startDate = new DateTime(closingYear, closingMonth, startPeriodTransaction);
            DateTime endDate = new DateTime(closingYear, closingMonth, startPeriodTransaction).AddMonths(1).AddDays(-1);
            overTimeRequestDto.MinDate = startDate;
            overTimeRequestDto.MaxDate = endDate;
        }
        /// <summary>
        /// Builds the request view shown to signers: the mapped request plus employee info, the
        /// request-type record, the track's ordering flag and a localized cost center name. Throws
        /// NotExistException when no request has the given id.
        /// </summary>
        public async Task<OverTimeRequestDto> GetCustomDetailsForSign(long id)
        {
            OverTimeRequest overtimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(id);
            if (overtimeRequest == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            OverTimeRequestDto overtimeRequestDto = _mapper.Map<OverTimeRequestDto>(overtimeRequest);

            EmployeeInfo employeeDto = _unitOfWork.EmployeeRepo.GetEmployeeInfo(overtimeRequestDto.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            EmployeeInfoOutPutDto employeeInfo = _mapper.Map<EmployeeInfoOutPutDto>(employeeDto);
            overtimeRequestDto.EmployeeInfo = employeeInfo;
            WfRequestType wfRequestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestTypeEnum.OverTimeRequest);
            overtimeRequestDto.RequestTypeCodeNavigation =
                _mapper.Map<WfRequestTypeDto>(wfRequestType);
            // Relies on the mapping having filled TrackCodeNavigation from the entity's track.
            overtimeRequestDto.TrackIsOrdered = overtimeRequestDto.TrackCodeNavigation.IsOrdered;
            // The cost center name is looked up only for a non-empty code. A code with no lookup
            // row leaves the name null.
            if (!string.IsNullOrEmpty(overtimeRequestDto.CostCenter))
            {
                Lookup costCenter = _unitOfWork.WfCommenRepo.GetCostCenterById(overtimeRequestDto.CostCenter);
                overtimeRequestDto.CostCenterName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? costCenter?.LookupNameAr : costCenter?.LookupName;
            }

            return overtimeRequestDto;

        }

        /// <summary>
        /// Collects what the form needs after an employee is picked: section, cost center, the
        /// level-3 track if one exists, basic salary, hourly salary and salary details. Track
        /// fields stay at their defaults when no track is found.
        /// </summary>
        public EmployeeInfoDataDto GetEmployeeInfo(int employeeCode)
        {
            var employeeDto = _unitOfWork.EmployeeRepo.GetEmployeeInfo(employeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            var result = new EmployeeInfoDataDto();
            result.EmpSections = _unitOfWork.EmployeeRepo.GetEmployeeSectionCode(employeeCode);
            result.EmpCostCenter = _unitOfWork.EmployeeRepo.GetEmployeeCostCenter(employeeCode);
            WfTrack trackDto = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackOrByLevel(employeeCode, 3);
            if (trackDto != null)
            {
                result.TrackId = trackDto.TrackId;
                result.TrackName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? trackDto.TrackName : trackDto.TrackNameEn;
                result.IsOverloadBudget = trackDto.IsOverloadBudget;
            }
            int? WFMonthelyWorkingDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFMonthelyWorkingDays")));
            int? WFDailyWorkingHours = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFDailyWorkingHours")));
            result.BasicSalary = _unitOfWork.EmployeeRepo.GetEmployeeBasicSalary(employeeCode);
            // Same per-hour formula as in the edit preparer, but here based on
            // GetEmployeeBasicSalary rather than the Basic salary item.
            result.SalaryForHour = result.BasicSalary / WFMonthelyWorkingDays / WFDailyWorkingHours;
            result.SalaryDetails = _mapper.Map<List<SalaryItemDto>>(_unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(employeeCode, ApplicationContext.AppConfiguration.CurrentLanguage));
            return result;
        }
        /// <summary>
        /// Resolves the employee's level-3 track, falling back to the over-load-budget tracks, and
        /// returns it with section codes and the hourly salary.
        /// </summary>
        public EmployeeInfoDataDto GetEmployeeTrackOverTimeHoursCount(int employeeCode)
        {
            var result = new EmployeeInfoDataDto();
            
            var trackDto = _mapper.Map<WfEmployeeTrackDto>(_unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrack(employeeCode, 3, true));
            // The fallback only runs when the first lookup gave no TrackId. SingleOrDefault throws
            // if more than one over-load-budget track matches, and a missing Track id maps to 0.
            if (!trackDto.TrackId.HasValue)
            {
                trackDto = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackOverLoadBudget(employeeCode, 3)
                    .Select(s => new WfEmployeeTrackDto
                    {
                        TrackId = s.TrackId ?? 0,
                        TrackName = ApplicationContext.AppConfiguration.CurrentLanguage
                            == Languages.Arabic ? s.Track.TrackName : s.Track.TrackNameEn,
                        IsOverloadBudget = s.Track.IsOverloadBudget

                    }).SingleOrDefault();
            }
            result.TrackId = trackDto.TrackId;
            result.TrackName = trackDto.TrackName;
            result.IsOverloadBudget = trackDto.IsOverloadBudget;
            result.EmpSections = _unitOfWork.EmployeeRepo.GetEmployeeSectionCode(employeeCode);

            int? WFMonthelyWorkingDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFMonthelyWorkingDays")));
            int? WFDailyWorkingHours = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFDailyWorkingHours")));
            result.BasicSalary = _unitOfWork.EmployeeRepo.GetEmployeeBasicSalary(employeeCode);
            result.SalaryForHour = result.BasicSalary / WFMonthelyWorkingDays / WFDailyWorkingHours;
            return result;
        }

        /// <summary>
        /// Returns errors keyed by string, as collected by ValidateUploadFile and
        /// AddUploadErrorsForEmp. An empty result comes back when every row was saved, and also
        /// when the name is empty, is not .xlsx, or resolves outside the user's folder.
        /// </summary>
        public async Task<Dictionary<string, OverTimeRequestEmployeeErrorDto>> UploadFile(string fileName, int actionBy)
        {
            // EPPlus requires a license context to be set before an ExcelPackage is created.
            ExcelPackage.LicenseContext = LicenseContext.Commercial;
            Dictionary<string, OverTimeRequestEmployeeErrorDto>
                OverTimeRequestExcelErrorLst = new Dictionary<string, OverTimeRequestEmployeeErrorDto>();
            if (!string.IsNullOrEmpty(fileName) &&
                System.IO.Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                // The user's folder name is the action-by id zero-padded to seven digits, for
                // example 42 becomes "0000042", appended to the temp archive folder.
                string userPath = ApplicationContext.ConnectionManager.ActionBy.ToString("0000000");
                string userFolder = System.IO.Path.GetFullPath(
                    ApplicationContext.AppConfiguration.TempArchiveFolder +
                    userPath);
                var filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(userFolder, fileName));
                // The trailing separator keeps a sibling folder such as "00000421" from passing
                // the prefix test for "0000042". A name containing ".." that leads out of the
                // folder is therefore rejected.
                string userFolderPrefix = userFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                                          + System.IO.Path.DirectorySeparatorChar;
                if (!filePath.StartsWith(userFolderPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return OverTimeRequestExcelErrorLst;
                }
                using (var stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                using (var package = new ExcelPackage(stream))
                {
                    // Only the first worksheet is read.
                    var worksheet = package.Workbook.Worksheets[0];

                    // Basic salaries for all employees are loaded once, before the rows are
                    // validated, and passed to the validator.
                    List<EmployeeBasicSalaryDto> employeeBasicSalaryList = GetEmployeeBasicSalary();

                    List<OverTimeRequestDto> overTimeRequestExcelList =
                    ValidateUploadFile(worksheet, employeeBasicSalaryList, actionBy, ref OverTimeRequestExcelErrorLst);
                        // If validation reports any error, nothing is saved, so a file is either
                        // saved row by row or rejected as a whole at this stage.
                        if (OverTimeRequestExcelErrorLst.Count > 0)
                        {
                            return OverTimeRequestExcelErrorLst;
                        }
                    foreach (var overTimeRequestExcel in overTimeRequestExcelList)
                    {
                        // Each row is saved independently. A failure is recorded against that
                        // employee, with its date, minutes and the exception message, and the loop
                        // continues, so earlier rows stay saved.
                        try
                        {
                            overTimeRequestExcel.AddRequestFromExcell = true;
                            await SaveOverTimeRequest(overTimeRequestExcel, 0);
                        }
                        catch (Exception ex)
                        {
                            var overTimeRequestExcelError = new OverTimeRequestEmployeeErrorDto
                            {
                                EmployeeId = overTimeRequestExcel.EmployeeId.ToString(),
                                RequestDate = overTimeRequestExcel.RequestDate,
                                MinutesCount = overTimeRequestExcel.MinutesCount,
                                ErrorMsg = ex.Message
                            };
                            AddUploadErrorsForEmp(overTimeRequestExcelError, ref OverTimeRequestExcelErrorLst);
                        }
                    }
                }
            }

            return OverTimeRequestExcelErrorLst;
        }

        /// <summary>
        /// Runs raw SQL through Dapper on the branch connection and returns the employee code and
        /// amount of every salary row in band 1 whose Basis entry has OutofTotal = 0. Rows from all
        /// employees are returned, and the query takes no parameters.
        /// </summary>
        private List<EmployeeBasicSalaryDto> GetEmployeeBasicSalary()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand = sqlCommand.AppendLine(" SELECT  [EmployeeCode]  ,[Amount] ");
            sqlCommand = sqlCommand.AppendLine(" FROM [dbo].[Salary_Details] ");
            sqlCommand = sqlCommand.AppendLine(" inner join [dbo].[Basis] on [dbo].[Basis].[BandCode] = [dbo].Salary_Details.BandCode ");
            sqlCommand = sqlCommand.AppendLine(" where  [dbo].[Basis].OutofTotal=0 and [dbo].[Basis].BandCode=1");
            return DapperDataLayer.Query<EmployeeBasicSalaryDto>(ApplicationContext.ConnectionManager.BranchConnectionString, sqlCommand.ToString()).ToList();
        }
    }
}
