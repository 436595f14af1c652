using System;

namespace DAL.Workflow.Entities
{
    public class LeaveTransaction
    {
        public int EmployeeCode { get; set; }
        public DateTime FromDate { get; set; }
    }
}
