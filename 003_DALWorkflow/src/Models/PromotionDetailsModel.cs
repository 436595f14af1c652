/*
 * One band line of a promotion: its old and new amount, with optional currency amounts beside
 * them.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A salary band line of a promotion request (WF_PromotionRequestDetail).
    /// </summary>
    public class PromotionDetailsModel
    {
        /// <summary>
        /// A double, matching the Serial of PromotionRequestModel.
        /// </summary>
        public double Serial { get; set; }
        public int EmployeeCode { get; set; }
        public int BandCode { get; set; }
        public double OldAmount { get; set; }
        public double NewAmount { get; set; }
        public byte? CurrencyCode { get; set; }
        public double? OldAmountCurrency { get; set; }
        public double? NewAmountCurrency { get; set; }
        public DateTime? MDT { get; set; }
    }
}
