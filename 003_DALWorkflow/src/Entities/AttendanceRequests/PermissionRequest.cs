/*
 * Records one time-permission request by an employee for a date, between TimeFrom and TimeTo. It
 * holds the permission type and kind, a minute total, and department and HR approval codes each
 * paired with a WfRequestStatus. It also carries adding and change audit, a payroll year and
 * period, an optional mission place and direction, and its per-step signature rows.
 */
using DAL.Workflow.Entities.BasicData;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PermissionRequest
    {
        public long PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public Employee EmployeeCodeNavigation { get; set; }
        public int TimePermissionCode { get; set; }
        public TimePermissionsType TimePermissionTypeCodeNavigation { get; set; }
        /// <summary>
        /// This int is the kind's code, and TimePermissionsKindNavigation resolves it.
        /// </summary>
        public int ComeLateOrOutEarly { get; set; }
        public TimePermissionsKind TimePermissionsKindNavigation { get; set; }
        public DateTime PermissionsDate { get; set; }
        public string PermissionsDateHijri { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public bool IsNextDay { get; set; }
        /// <summary>
        /// TotalMinutes is stored, not derived from TimeFrom, TimeTo and IsNextDay, so any writer
        /// must keep it consistent with them.
        /// </summary>
        public int TotalMinutes { get; set; }
        public string Reason { get; set; }
        public byte DepartmentApproval { get; set; }
        public WfRequestStatus WfRequestStatus { get; set; }
        public byte HRApproval { get; set; }
        public WfRequestStatus HRApprovalStatus { get; set; }
        public DateTime AddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int AddBy { get; set; }
        public SecurityUser CreatedByNavigation { get; set; }
        public int? LastChangeBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public bool? Closed { get; set; }
        public int MainType { get; set; }
        public long? CancelRequestNumber { get; set; }
        public int TrackCode { get; set; }
        public string AttachementFilePath { get; set; }
        /// <summary>
        /// PYear and Period are required here, unlike the nullable pair on vacation and rest-day
        /// compensation requests.
        /// </summary>
        public short PYear { get; set; }
        public byte Period { get; set; }
        public int? MissionPlaceCode { get; set; }
        public int? DirectionCode { get; set; }
        public bool IsSynced { get; set; }
        public ICollection<PermissionRequestSignature> PermissionRequestSignatures { get; set; }
    }
}
