/*
 * A single punch of a fingerprint request in payroll's shape, with the time kept as text.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A punch written to payroll TimeCheckInOutPureData from a fingerprint request.
    /// </summary>
    public class TimeCheckPureRequestModel
    {
        public int EmployeeCode { get; set; }
        public DateTime MyDate { get; set; }
        public string CHECKTIMEText { get; set; }
        public string MyTime { get; set; }
        public string MyDateHijri { get; set; }
        public string MachineNumber { get; set; }
        public string InOut { get; set; }
        public string AddBy { get; set; }
        public DateTime? MDT { get; set; }
        /// <summary>
        /// A double? here, while other models hold CancelRequestNumber as long?.
        /// </summary>
        public double? CancelRequestNumber { get; set; }
        public bool? Ignored { get; set; }
        /// <summary>
        /// A long that is not nullable, so it reads 0 when unset.
        /// </summary>
        public long WebLinkSerial { get; set; }
    }
}
