/*
 * Holds one request to compensate an employee for a rest day. It carries the request date, an
 * optional payroll year and period, and an optional allowance type. It also holds a byte main
 * type, an optional long cancel number, and nullable department and final approval codes.
 */
using System;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class CompensationRequestForADayOfRest
    {
        public long CompensationRequestForADayOfRestId { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public int? CompensationAllowanceTypeCode { get; set; }
        public byte MainType { get; set; }
        public long? CancelRequestNumber { get; set; }
        public byte? DepartmentApproval { get; set; }
        public byte? FinalApproval { get; set; }
    }
}
