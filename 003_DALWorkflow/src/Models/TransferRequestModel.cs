/*
 * Carries a transfer request's old and new position, section, cost centre, level, type and
 * location, together with the Org4 to Org9 codes; nothing is computed here.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A transfer request as the payroll sync reads it, with the new organisation chain.
    /// </summary>
    public class TransferRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public string NewPositionCode { get; set; }
        public string NewSectionCode { get; set; }
        /// <summary>
        /// The new division and department have no old counterpart in this model.
        /// </summary>
        public string NewDivisionCode { get; set; }
        public string NewDepartmentCode { get; set; }
        public string NewCostCenter { get; set; }
        public int? NewLevelCode { get; set; }
        public byte? NewGeneralTypeCode { get; set; }
        public byte? NewLocationCode { get; set; }
        public string OldPositionCode { get; set; }
        public string OldSectionCode { get; set; }
        public string CostCenter { get; set; }
        public int? OldLevelCode { get; set; }
        public byte? OldGeneralTypeCode { get; set; }
        public byte? OldLocationCode { get; set; }
        /// <summary>
        /// TransferType is a nullable int; the model ties it to no enum.
        /// </summary>
        public int? TransferType { get; set; }
        /// <summary>
        /// The Org4Code to Org9Code strings are independent, and each may be null.
        /// </summary>
        public string Org4Code { get; set; }
        public string Org5Code { get; set; }
        public string Org6Code { get; set; }
        public string Org7Code { get; set; }
        public string Org8Code { get; set; }
        public string Org9Code { get; set; }
    }
}
