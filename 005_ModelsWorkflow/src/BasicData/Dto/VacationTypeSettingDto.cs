/*
 * Holds a leave type with every rule its settings screen edits: submission timing, hiring and
 * repeat limits, gender, weekly and monthly day caps, and residence and fingerprint checks. Some
 * flags are plain bool and default to false. Others are bool? and can also be null, a third state
 * that readers must handle.
 */
using System;

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A leave type with the request rules that its settings screen edits.
    /// </summary>
    public class VacationTypeSettingDto
    {
        public byte VacationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? Sequence { get; set; }
        public string Description { get; set; }
        public bool WF_IsMultiSelect { get; set; }
        public bool InsideVacationPlan { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public bool? EffectInAppraisal { get; set; }
        public bool? ShowVacationTime { get; set; }
        public bool ShowAirTicketRequired { get; set; }
        public bool CanSplitVacation { get; set; }
        public bool ShowSalaryAdvanceRequired { get; set; }
        public bool SubmitBeforRequestDate { get; set; }
        public bool SubmitAfterRequestDate { get; set; }
        /// <summary>
        /// The day and month count limits are nullable ints and may be left null.
        /// </summary>
        public int? MustRequestBeforeDays { get; set; }
        public int? HiringFromMonths { get; set; }
        public byte? GenderTypeCode { get; set; }
        public byte? RepeatVacationTypeCode { get; set; }
        public int? RepeatVacationYearlyCount { get; set; }
        public byte? CalcVacationYearlyFromTypeCode { get; set; }
        public bool IncludeWorkingHour { get; set; }
        public bool ReplacementEmployeeRequired { get; set; }
        public bool ShowVisaRequired { get; set; }
        public DateTime? VacationTillHolidayDate { get; set; }
        /// <summary>
        /// The weekly day cap sits beside the start-of-week day code below; both are nullable.
        /// </summary>
        public int? MaxDaysPerWeek { get; set; }
        public byte? DayStartOfWeekCode { get; set; }
        public bool CheckResidenceExpireDate { get; set; }
        public int? MaxDaysPerMonth { get; set; }
        /// <summary>
        /// Its name speaks of employees who have a fingerprint, the opposite of the permission
        /// type's CantAddRequestForEmpNotHaveFingerPrint.
        /// </summary>
        public bool CantAddRequestForEmpHaveFingerPrint { get; set; }
        public bool? DisplayInMovementVacations { get; set; }
        public bool IsMissionPlace { get; set; }
    }
}
