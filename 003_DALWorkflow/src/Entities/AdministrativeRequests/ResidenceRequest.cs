/*
 * Holds residence details hung off a master request: a residence type with its navigation, five
 * fees, a payment number, an optional expiry date and a group flag.
 */
using DAL.Workflow.Entities.BasicData;
using System;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ResidenceRequest
    {
        public int MasterRequestCode { get; set; }
        public int ResidenceTypeCode { get; set; }
        public ResidenceType ResidenceTypeCodeNavigation { get; set; }
        /// <summary>
        /// Each fee is a nullable double, so a fee never set stays null rather than reading as
        /// zero.
        /// </summary>
        public double? Fee1 { get; set; }
        public double? Fee2 { get; set; }
        public double? Fee3 { get; set; }
        public double? Fee4 { get; set; }
        public double? Fee5 { get; set; }
        public string PaymentNo { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public bool IsGroup { get; set; }
    }
}
