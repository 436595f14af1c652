/*
 * A data holder with no behaviour: an overtime request's fields plus display names, figures,
 * navigation objects and two lists, all settable. Every derived figure in it is whatever the code
 * that fills it wrote.
 */
using Models.Workflow.BasicData.Dto;
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// An overtime request: what is saved, and the names and figures shown with it.
    /// </summary>
    public class OverTimeRequestDto
    {
        /// <summary>
        /// OverTimeRequestId is nullable and can be left unset, while EmployeeId cannot be null and
        /// reads 0 if never assigned.
        /// </summary>
        public long? OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeCodes { get; set; }
        public string EmployeeName { get; set; }
        public string PositionName { get; set; }
        public string SectionName { get; set; }
        public string SectionCode { get; set; }
        public string DepartmentName { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        /// <summary>
        /// RequestDateTo is nullable, while RequestDate is not. An unset RequestDate reads as
        /// DateTime.MinValue, as do RecordAddDate, MinDate and MaxDate.
        /// </summary>
        public DateTime? RequestDateTo { get; set; }
        public string RequestDateToHijri { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo cannot be null and default to 00:00. This type does not check their
        /// order, so a pair such as 22:00 to 02:00 can be stored as is, with IsNextDay as a
        /// separate flag beside them.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public bool IsNextDay { get; set; }
        public double MinutesCount { get; set; }
        public double HoursCount { get; set; }
        public double MinutesCountAfterFactor { get; set; }
        public double HoursCountAfterFactor { get; set; }
        public double Cost { get; set; }
        public bool CanShowCost { get; set; }
        public string RequestReason { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public string OverTimeTypeName { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public string OvertimeEffectName { get; set; }
        public int DependOn { get; set; }
        public string OvertimeDependOnName { get; set; }
        public long? PermissionRequestId { get; set; }
        public string CostCenter { get; set; }
        public string CostCenterName { get; set; }
        public string FileName { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string AddDateHijri { get; set; }
        public string AddByName { get; set; }
        public int? ModifiedBy { get; set; }
        public byte? MainType { get; set; }
        /// <summary>
        /// RequesStatus is a plain byte and reads 0 when unset. The approval fields are byte?, so
        /// for them null is a value distinct from 0.
        /// </summary>
        public byte RequesStatus { get; set; }
        public byte? DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public byte? HRApproval { get; set; }
        public string HRApprovalName { get; set; }
        public string HRApprovalComment { get; set; }
        public byte? FinalApproval { get; set; }
        public int? FinalApprovalTrackCode { get; set; }
        public double? BalanceDaysCount { get; set; }
        public bool? UpdatedFromFinal { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public bool TrackIsOrdered { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }
        public bool IsOverloadBudgetTrack { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool CantEdit { get; set; }
        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }
        public double? SalaryForHour { get; set; }
        public double Factor { get; set; }
        /// <summary>
        /// SalaryDetails and WfOverTimeRequestDetails have no initializer, so both are null until
        /// assigned. SalaryDetails has the same List&lt;SalaryItemDto&gt; type as in
        /// EmployeeInfoDataDto.
        /// </summary>
        public List<SalaryItemDto> SalaryDetails { get; set; }
        /// <summary>
        /// These three ids have the same names and types as the matching fields in
        /// CallOutOvertimeDto.
        /// </summary>
        public long? TimeCheckInPureDataId { get; set; }
        public long? TimeCheckOutPureDataId { get; set; }
        public long? CallOutId { get; set; }
        public EmployeeInfoOutPutDto EmployeeInfo { get; set; }
        public WfRequestTypeDto RequestTypeCodeNavigation { get; set; }
        public bool AddRequestFromExcell { get; set; }
        public List<OverTimeRequestDetailsDto> WfOverTimeRequestDetails { get; set; }
    }
}
