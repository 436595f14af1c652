/*
 * One list row of a permission request. Raw codes and approval bytes sit beside their display
 * names, and the id is a non-nullable long, so every row carries one. TimeFrom and TimeTo stay
 * TimeSpan values, unlike the text times of the details view.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// One row of the permission request list.
    /// </summary>
    public class PermissionRequestGridDto
    {
        public long PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string PermissionStatus { get; set; }
        public string PermissionType { get; set; }
        public DateTime PermissionsDate { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public int TimePermissionCode { get; set; }
        /// <summary>
        /// Each approval comes twice: as its byte value and as its display name.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public byte HRApproval { get; set; }
        public string HRApprovalName { get; set; }
        public DateTime AddDate { get; set; }
        public int AddBy { get; set; }
        public string Reason { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool Closed { get; set; }
        public int MainType { get; set; }
        public string UserPendingName { get; set; }
        public bool TrackCanceledExist { get; set; }
        public bool IsEdit { get; set; }
    }
}
