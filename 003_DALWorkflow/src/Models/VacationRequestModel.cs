/*
 * Holds a vacation request with its dates, day count, two approval stages, cancellation links and
 * balances, each date with a Hijri text beside it; it has no logic.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A vacation request as read from WF_VacationRequest and written to payroll VacationRequest.
    /// </summary>
    public class VacationRequestModel
    {
        /// <summary>
        /// Serial is a double and WebLinkSerial a long?; these types differ from each other and
        /// from the int serials of other payroll models.
        /// </summary>
        public double Serial { get; set; }
        public long? WebLinkSerial { get; set; }
        public int? VacationCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// DaysCount is stored rather than computed from FromDate and ToDate here, and it may hold
        /// fractions.
        /// </summary>
        public double? DaysCount { get; set; }
        public string Comment { get; set; }
        public string AddBy { get; set; }
        public DateTime? AddDate { get; set; }
        public string ToUserNameSigner { get; set; }
        /// <summary>
        /// Each approval stage keeps a flag, the approver's full name, a date and a comment; stage
        /// two is held apart from stage one.
        /// </summary>
        public byte? Approved1 { get; set; }
        public string Approved1UserFullName { get; set; }
        public DateTime? Approved1Date { get; set; }
        public string Approved1Comment { get; set; }
        public byte? Approved2 { get; set; }
        public string Approved2UserFullName { get; set; }
        public DateTime? Approved2Date { get; set; }
        public string Approved2Comment { get; set; }
        public byte MainType { get; set; }
        public string BusTicketFrom { get; set; }
        public string BusTicketTo { get; set; }
        /// <summary>
        /// Status and RequesStatus are two separate byte? members, and neither is derived from the
        /// other here.
        /// </summary>
        public byte? Status { get; set; }
        public int? BusDirectionCode { get; set; }
        public double? CalcelLink { get; set; }
        public long? CancelRequestNumber { get; set; }
        public double? LeaveTransactionSerial { get; set; }
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public string AddDateHijri { get; set; }
        public string Approved1DateHijri { get; set; }
        public string Approved2DateHijri { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public byte? RequesStatus { get; set; }
        public int? TrackCode { get; set; }
        public int? StepNumber { get; set; }
        public bool? SalaryAdvanceRequired { get; set; }
        public bool? AirTicketRequired { get; set; }
        public bool? Canceled { get; set; }
        public long? UnitNumber { get; set; }
        public bool? ShowVacationTime { get; set; }
        public int? MissionPlaceCode { get; set; }
        /// <summary>
        /// PYear and Period use short? and byte?, the same types as in TimePermissionsModel and
        /// TransactionsModel.
        /// </summary>
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public DateTime? MDT { get; set; }
    }
}
