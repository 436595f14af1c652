using System;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class VacationRequest
    {
        public long VacationRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte VacationTypeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public byte DaysCount { get; set; }
        public byte DepartmentApproval { get; set; }
        public int MainType { get; set; }
        public long? CancelRequestNumber { get; set; }
        public bool? Canceled { get; set; }
        public bool? Closed { get; set; }
    }
}
