/*
 * Declares a leave record for one employee from FromDate to ToDate, with an optional int vacation
 * code.
 */
using System;

namespace DAL.Workflow.Entities
{
    public class LeaveTransaction
    {
        public int EmployeeCode { get; set; }
        public DateTime FromDate { get; set; }
        public int? VacationCode { get; set; }
        public DateTime ToDate { get; set; }
    }
}
