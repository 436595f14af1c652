using System;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class VacationRequest
    {
        public long VacationRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public byte DepartmentApproval { get; set; }
    }
}
