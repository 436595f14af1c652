/*
 * A request status with a byte code and two names, RequestStatusName and RequestStatusNameEn. It
 * also holds the day-off change requests that are in that status.
 */
using System.Collections.Generic;
using DAL.Workflow.Entities.AttendanceRequests;

namespace DAL.Workflow.Entities
{
    public class WfRequestStatus
    {
        public byte RequestStatusCode { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
        public ICollection<Wf_ChangeDayoffRequest> WfChangeDayoffRequests { get; set; }
    }
}
