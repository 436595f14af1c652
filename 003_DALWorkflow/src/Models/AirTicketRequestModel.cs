/*
 * Carries one air ticket request as a plain property bag with no logic: the ticket window, the
 * going and back flight windows, the airline, prices and passenger counts, and the payroll year
 * and period. Every date appears twice, as a nullable DateTime and as a Hijri string, and nothing
 * here keeps the two in step. Nullable members let an unset value stay apart from zero or a
 * default date.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// An air ticket request with its selected offer, copied to payroll WF_AirTicketRequest.
    /// </summary>
    public class AirTicketRequestModel
    {
        public long AirTicketRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? TicketFromDate { get; set; }
        public string TicketFromDateHijri { get; set; }
        public DateTime? TicketToDate { get; set; }
        public string TicketToDateHijri { get; set; }
        public string Comment { get; set; }
        public int? TrackCode { get; set; }
        /// <summary>
        /// This is a nullable byte rather than the DepartmentApproval enum, so comparing it with
        /// that enum's values needs a cast, and null is a separate state from 0.
        /// </summary>
        public byte? DepartmentApproval { get; set; }
        public long? CancelRequestNumber { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedByUserName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public bool? Closed { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        /// <summary>
        /// MainType is a non-nullable byte, so a model built without setting it holds 0, the value
        /// MainTypeEnum.Add and MainRequestType.Request give a new request.
        /// </summary>
        public byte MainType { get; set; }
        public int? ModifiedBy { get; set; }
        public string ModifiedByUserName { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? AirTicketConditionCode { get; set; }
        public int? GoingAirlineCode { get; set; }
        public int? BackAirlineCode { get; set; }
        public DateTime? GoingFromDate { get; set; }
        public string GoingFromDateHijri { get; set; }
        public DateTime? GoingToDate { get; set; }
        public string GoingToDateHijri { get; set; }
        public DateTime? BackFromDate { get; set; }
        public string BackFromDateHijri { get; set; }
        public DateTime? BackToDate { get; set; }
        public string BackToDateHijri { get; set; }
        public int? AirlinesCompanyCode { get; set; }
        /// <summary>
        /// Each passenger group has its own nullable price and count; no total is multiplied out
        /// here, and a null stays null rather than becoming zero.
        /// </summary>
        public double? AdultPrice { get; set; }
        public double? ChildPrice { get; set; }
        public double? InfantPrice { get; set; }
        public int? AdultsCount { get; set; }
        public int? ChildrensCount { get; set; }
        public int? InfantsCount { get; set; }
        public bool? IsVoucher { get; set; }
        public double? AmountBalance { get; set; }
        public double? AmountAgreement { get; set; }
        public byte? PaymentPeriod { get; set; }
        public short? PaymentYear { get; set; }
        public DateTime? MDT { get; set; }
    }
}
