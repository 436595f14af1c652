/*
 * Holds one request to change an employee's day off on RequestDate. It carries the adding user and
 * the optional updating user, a track, and department approval, each with navigations. It also has
 * a nullable closed flag, an optional 64-bit cancel number, and a collection of its signature
 * rows.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class Wf_ChangeDayoffRequest
    {
        public long ChangeDayoffRequestId { get; set; }
        public byte MainType { get; set; }
        public DateTime RecordAddDate { get; set; }
        public int RecordAddBy { get; set; }
        /// <summary>
        /// Two SecurityUser navigations sit here, SecurityUser beside RecordAddBy and SecurityUser2
        /// beside the nullable RecordUpdateBy.
        /// </summary>
        public SecurityUser SecurityUser { get; set; }
        public int? RecordUpdateBy { get; set; }
        public SecurityUser SecurityUser2 { get; set; }
        public int EmployeeId { get; set; }
        public Employee Employees { get; set; }
        public byte DepartmentApproval { get; set; }
        public WfRequestStatus WF_RequestStatus { get; set; }
        public int TrackCode { get; set; }
        public WfTrack WF_Track { get; set; }
        public DateTime RequestDate { get; set; }
        public bool? Closed { get; set; }
        public long? CancelRequestNumber { get; set; }
        public ICollection<WF_ChangeDayoffRequestSignature> ChangeDayoffRequestSignatureCodeNavigation { get; set; }
    }
}
