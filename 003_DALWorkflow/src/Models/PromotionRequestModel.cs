/*
 * Carries a promotion request with its old and new organisation, level, type and salary values,
 * together with its band lines; the class only holds data.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A promotion request as read from WF_PromotionRequest and written to payroll Promotions.
    /// </summary>
    public class PromotionRequestModel
    {
        public long PromotionRequestCode { get; set; }
        public double Serial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime PromotionDate { get; set; }
        public string PromotionDateHijri { get; set; }
        public int? PromotionReasonCode { get; set; }
        public byte? OldLocation { get; set; }
        public byte? NewLocation { get; set; }
        public string NewDivision { get; set; }
        public string NewDepartment { get; set; }
        public string OldSection { get; set; }
        public string NewSection { get; set; }
        public string OldPosition { get; set; }
        public string NewPosition { get; set; }
        public int? OldLevel { get; set; }
        public int? NewLevel { get; set; }
        public byte? OldGeneralTypeCode { get; set; }
        public byte? NewGeneralTypeCode { get; set; }
        /// <summary>
        /// The old and new salaries, basic salaries and increase are non-nullable and read 0 when
        /// unset, while the ex-salary and currency amounts may be null.
        /// </summary>
        public double OldSalary { get; set; }
        public double NewSalary { get; set; }
        public double? OldExSalary { get; set; }
        public double? NewExSalary { get; set; }
        public double OldBasicSalary { get; set; }
        public double NewBasicSalary { get; set; }
        public double? OldBasicCurrency { get; set; }
        public double? NewBasicCurrency { get; set; }
        public double IncreasesAmount { get; set; }
        public double IncreasesCurrencyAmount { get; set; }
        public int CurrencyCode { get; set; }
        /// <summary>
        /// A decimal here, while the other payroll models hold WebLinkSerial as long or int, so the
        /// value must be converted when moved between them.
        /// </summary>
        public decimal WebLinkSerial { get; set; }
        public DateTime? MDT { get; set; }
        /// <summary>
        /// Not initialised, so it is null until a caller sets it; check for null before iterating.
        /// </summary>
        public List<PromotionDetailsModel> WF_PromotionRequestDetail { get; set; }
    }
}
