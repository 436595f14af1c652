using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// The error of a payroll sync, logged in WF_SyncLogException.
    /// </summary>
    public class SyncLogException
    {
        public int RequestTypeCode { get; set; }
        public long RequestId { get; set; }
        public string Exception { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
