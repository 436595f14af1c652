/*
 * Holds one vacation request for an employee. It carries the type, a date range with an optional
 * time-of-day range, and day counts. It holds a payroll year and period, an optional mission
 * place, creator and modification audit, and department and HR approval beside their
 * WfRequestStatus navigations. It keeps the balance before and after, flags for salary advance,
 * air ticket and visa, and a disclaimer stage. It also names an optional replacement employee and
 * holds its signature rows.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class VacationRequest
    {
        public int VacationRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte VacationTypeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// DaysCount and EffectDaysCount are bytes, so each tops out at 255. The class stores both
        /// as given and derives neither from FromDate and ToDate.
        /// </summary>
        public byte DaysCount { get; set; }
        public byte DepartmentApproval { get; set; }
        public int MainType { get; set; }
        public long? CancelRequestNumber { get; set; }
        /// <summary>
        /// Canceled and Closed are nullable bools, so null is a third state besides true and false.
        /// </summary>
        public bool? Canceled { get; set; }
        public bool? Closed { get; set; }
        public long UnitNumber { get; set; }
        public Employee EmployeeCodeNavigation { get; set; }
        public int TrackCode { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public bool ShowVacationTime { get; set; }
        public byte EffectDaysCount { get; set; }
        public short? Pyear { get; set; }
        public byte? Period { get; set; }
        public string MissionPlace { get; set; }
        public int? MissionPlaceCode { get; set; }
        public string Comment { get; set; }
        public int AddBy { get; set; }
        public SecurityUser CreatedByNavigation { get; set; }
        public DateTime AddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public WfRequestStatus WfRequestStatus { get; set; }
        public byte Hrapproval { get; set; }
        public WfRequestStatus HRApprovalStatusNavigation { get; set; }
        public DateTime? HrapprovalDate { get; set; }
        public string HrapprovalDateHijri { get; set; }
        public string HrapprovalComment { get; set; }
        public byte? Status { get; set; }
        /// <summary>
        /// CurrentBalance and NewBalance are nullable doubles kept as supplied; nothing here
        /// computes NewBalance from CurrentBalance and the day counts.
        /// </summary>
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public bool VisaRequired { get; set; }
        public bool IsHaveDisclaimer { get; set; }
        public DateTime? DisclaimerSignatureDate { get; set; }
        public string DisclaimerSignatureDateHijri { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public ICollection<VacationRequestSignature> VacationRequestSignatures { get; set; }
    }
}
