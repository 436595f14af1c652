using System.Collections.Generic;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// The recipients of a saved vacation request's mail and notification.
    /// </summary>
    public class EmployeeSendEmailModel
    {
        public int EmployeeCode { get; set; }
        public long RequestId { get; set; }
        public int TrackCode { get; set; }
        public List<EmployeeDto> ToMailingList { get; set; }
        public List<int> UserIdz { get; set; }
    }
}
