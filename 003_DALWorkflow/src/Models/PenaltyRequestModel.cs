/*
 * Plain settable properties with no logic; every rule on these values lives in the code that fills
 * or reads them, and the nullable members may come back empty.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A penalty request as read from WF_PenaltyRequest and written to payroll.
    /// </summary>
    public class PenaltyRequestModel
    {
        public long PenaltyRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public int? PenaltyCode { get; set; }
        public DateTime PenaltyDate { get; set; }
        /// <summary>
        /// Held as text beside PenaltyDate; nothing here keeps the two in step.
        /// </summary>
        public string PenaltyDateHijri { get; set; }
        public int? PenaltyRepeat { get; set; }
        public double? DiscountByDay { get; set; }
        public double? DiscountByValue { get; set; }
        public double? DiscountByDayNextMonth { get; set; }
        public bool? MovePenaltyToNextMonth { get; set; }
        public string Comment { get; set; }
        public int? TrackCode { get; set; }
        public byte? DepartmentApproval { get; set; }
        public bool? Closed { get; set; }
        public double? Amount { get; set; }
        public int? Month { get; set; }
        public int? Year { get; set; }
        public DateTime? MDT { get; set; }
    }
}
