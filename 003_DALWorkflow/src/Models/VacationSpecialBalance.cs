/*
 * One special vacation balance entry, tied back to its web request by type and id.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A payroll VacationSpecialBalance row.
    /// </summary>
    public class VacationSpecialBalance
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public double? Balance { get; set; }
        /// <summary>
        /// Both codes are non-nullable bytes and read 0 unless set.
        /// </summary>
        public byte VacationCollectCode { get; set; }
        public byte VacationEffectCode { get; set; }
        public DateTime? SpecialDate { get; set; }
        public string Reason { get; set; }
        public string AddBy { get; set; }
        public DateTime? MDT { get; set; }
        /// <summary>
        /// WebRequestType and WebRequestId have the same types as RequestTypeCode and RequestId in
        /// SyncLogException.
        /// </summary>
        public int WebRequestType { get; set; }
        public long WebRequestId { get; set; }
    }
}
