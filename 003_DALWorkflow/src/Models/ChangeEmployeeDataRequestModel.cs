using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// One field change of an employee data change request.
    /// </summary>
    public class ChangeEmployeeDataRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public int EmployeeDataTypeCode { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string DateHijre { get; set; }
        public DateTime? MDT { get; set; }
    }
}
