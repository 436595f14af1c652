/*
 * Overtime request for one employee: requested date range and times, minutes and hours before and
 * after a factor, cost, department, HR and final approval values, and the track it follows.
 * Gregorian dates are paired with Hijri strings. Signature, final signature and detail rows each
 * carry the long OverTimeRequestId.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequest
    {
        public long OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public Employee EmployeeCodeNavigation { get; set; }
        public byte DepartmentApproval { get; set; }
        public WfRequestStatus WfRequestStatus { get; set; }
        /// <summary>
        /// RecordAddBy is required and navigates through CreatedByNavigation; ModifiedBy is
        /// nullable, so ModifiedByNavigation is null when it has no value.
        /// </summary>
        public int RecordAddBy { get; set; }
        public SecurityUser CreatedByNavigation { get; set; }
        public int? ModifiedBy { get; set; }
        public SecurityUser ModifiedByNavigation { get; set; }
        public byte MainType { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime RequestDate { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public string CostCenter { get; set; }
        public double? BalanceDaysCount { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public bool? UpdatedFromFinal { get; set; }
        /// <summary>
        /// MinutesCount is the only non-nullable figure here; hour, after-factor and cost values
        /// may be unset.
        /// </summary>
        public double MinutesCount { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public double? HoursCount { get; set; }
        public double? HoursCountAfterFactor { get; set; }
        public double? Cost { get; set; }
        /// <summary>
        /// FinalApproval is a required byte while its date, Hijri date, minutes and cost are
        /// nullable.
        /// </summary>
        public byte FinalApproval { get; set; }
        public DateTime? FinalApprovalDate { get; set; }
        public string FinalApprovalDateHijri { get; set; }
        public double? FinalMinutes { get; set; }
        public double? FinalMinutesAfterFactor { get; set; }
        public double? FinalCost { get; set; }
        /// <summary>
        /// TrackCode is required and navigates to WfTrack; FinalApprovalTrackCode is a nullable int
        /// with no navigation.
        /// </summary>
        public int TrackCode { get; set; }
        public WfTrack TrackCodeNavigation { get; set; }
        public int? FinalApprovalTrackCode { get; set; }
        public string RequestReason { get; set; }
        /// <summary>
        /// None of the three collections is initialized here, so each is null until loaded or
        /// assigned.
        /// </summary>
        public ICollection<OverTimeRequestFinalSignature> WfOverTimeRequestFinalSignatures { get; set; }
        public string RequestDateHijri { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public string RequestDateToHijri { get; set; }
        public string AddDateHijri { get; set; }
        public byte HRApproval { get; set; }
        public string HRApprovalComment { get; set; }
        public string FileName { get; set; }
        public int DependOn { get; set; }
        public long? PermissionRequestId { get; set; }
        public bool IsNextDay { get; set; }
        public long? TimeCheckInPureDataId { get; set; }
        public long? TimeCheckOutPureDataId { get; set; }
        public bool? Closed { get; set; }
        public ICollection<OverTimeRequestSignature> WfOverTimeRequestSignatures { get; set; }
        public ICollection<OverTimeRequestDetails> WfOverTimeRequestDetails { get; set; }
    }
}
