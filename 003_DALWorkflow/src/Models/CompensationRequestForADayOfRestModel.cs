/*
 * Carries one compensation request for a day of rest: the day, the payroll year and period, the
 * allowance and factor types, and four compensation results already worked out after the factor.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A compensation request for a day of rest as read from WF_CompensationRequestForADayOfRest.
    /// </summary>
    public class CompensationRequestForADayOfRestModel
    {
        public long CompensationRequestForADayOfRestId { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public int? CompensationAllowanceTypeCode { get; set; }
        /// <summary>
        /// MainType is a non-nullable byte, so a model left unset holds 0, the Add value of
        /// MainTypeEnum.
        /// </summary>
        public byte MainType { get; set; }
        public byte? AllowanceType { get; set; }
        public byte? FactorTypeCode { get; set; }
        /// <summary>
        /// The four AfterFactor values are separate nullable fields; none is derived from another
        /// here, and FactorTypeCode is only stored, not applied.
        /// </summary>
        public double? FinalCompensationDayAfterFactor { get; set; }
        public double? CompensationBalanceAfterFactor { get; set; }
        public double? CompensationMoneyAfterFactor { get; set; }
        public double? CompensationOverTimeAfterFactor { get; set; }
        public string CostCenter { get; set; }
    }
}
