using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A back-to-work request as the payroll sync reads it.
    /// </summary>
    public class BackToWorkRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? BackToWorkDate { get; set; }
        public string BackToWorkDateHijri { get; set; }
        public string Notes { get; set; }
        public DateTime? CreationDate { get; set; }
    }
}
