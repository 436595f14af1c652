/*
 * Holds one fingerprint request: the employee, the day and time, the direction and the request's
 * state.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A fingerprint request as read from WF_FingerPrintRequest.
    /// </summary>
    public class FingerPrintRequestModel
    {
        public long FingerPrintRequestId { get; set; }
        public int EmployeeId { get; set; }
        public long? CancelRequestNumber { get; set; }
        /// <summary>
        /// RequestTime is a TimeSpan kept apart from RequestDate, so a full moment needs both
        /// fields.
        /// </summary>
        public TimeSpan RequestTime { get; set; }
        public DateTime RequestDate { get; set; }
        public byte Direction { get; set; }
        public bool? Closed { get; set; }
        public string RequestDateHijri { get; set; }
    }
}
