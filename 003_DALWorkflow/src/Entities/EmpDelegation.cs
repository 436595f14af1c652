/*
 * Declares a delegation: an employee id, an optional delegator id, a FromDate to ToDate range, a
 * row status code, and its detail rows, each of which holds a delegation type id.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities
{
    public class EmpDelegation
    {
        public int EmpDelegationCode { get; set; }
        public int RowStatusCode { get; set; }
        public int EmployeeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int? DelegatorId { get; set; }
        public ICollection<EmpDelegationDetail> EmpDelegationDetails { get; set; }
    }
}
