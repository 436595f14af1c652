/*
 * Declares the vacation type lookup: a byte code, English and Arabic names, boolean request rules,
 * optional limits on days, weeks, months and hiring age, and four int constants for balance kinds.
 * The constants are compile-time values and are not read or written as row data.
 */
using System;

namespace DAL.Workflow.Entities.BasicData
{
    public class VacationType
    {
        /// <summary>
        /// VacationCode is a byte, so codes run from 0 to 255. LeaveTransaction.VacationCode is an
        /// int? instead.
        /// </summary>
        public byte VacationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool MandatoryComment { get; set; }
        public bool AttachedFileMandatory { get; set; }
        public bool IncludeWorkingHour { get; set; }
        /// <summary>
        /// VacationCollectCode is a byte while the balance-kind constants below are int. A
        /// comparison widens the byte to int, so a code of 1 equals AnnualVacation.
        /// </summary>
        public byte VacationCollectCode { get; set; }
        public int? FixedNumberOfDays { get; set; }
        public bool IsMissionPlace { get; set; }
        public bool WfIsMultiSelect { get; set; }
        public bool CanSplitVacation { get; set; }
        /// <summary>
        /// RequestSystem, ShowVacationTime, EffectInAppraisal, DisplayInMovementVacations and
        /// Closed are bool?, so every check on them must decide how null counts.
        /// TimePermissionsType keeps EffectInAppraisal and Closed as plain bools.
        /// </summary>
        public bool? RequestSystem { get; set; }
        public bool? ShowVacationTime { get; set; }
        public bool InsideVacationPlan { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public bool? EffectInAppraisal { get; set; }
        public bool ShowAirTicketRequired { get; set; }
        public bool ShowSalaryAdvanceRequired { get; set; }
        public bool SubmitBeforRequestDate { get; set; }
        public bool SubmitAfterRequestDate { get; set; }
        public int? MustRequestBeforeDays { get; set; }
        public int? HiringFromMonths { get; set; }
        public byte? GenderTypeCode { get; set; }
        /// <summary>
        /// RepeatVacationTypeCode and CalcVacationYearlyFromTypeCode are byte?, the same width as
        /// VacationCode, and may be null.
        /// </summary>
        public byte? RepeatVacationTypeCode { get; set; }
        public int? RepeatVacationYearlyCount { get; set; }
        public byte? CalcVacationYearlyFromTypeCode { get; set; }
        public bool ReplacementEmployeeRequired { get; set; }
        public bool ShowVisaRequired { get; set; }
        /// <summary>
        /// VacationTillHolidayDate is the only date on the type, and it is optional.
        /// </summary>
        public DateTime? VacationTillHolidayDate { get; set; }
        public int? MaxDaysPerWeek { get; set; }
        public byte? DayStartOfWeekCode { get; set; }
        public string Description { get; set; }
        public bool CheckResidenceExpireDate { get; set; }
        public int? MaxDaysPerMonth { get; set; }
        public bool CantAddRequestForEmpHaveFingerPrint { get; set; }
        public bool? DisplayInMovementVacations { get; set; }
        public int? Sequence { get; set; }
        public string Mycolor { get; set; }
        public string Abbreviation { get; set; }
        public bool ForShowOnlyInAttendanceSystem { get; set; }
        public bool? Closed { get; set; }

        // The balance kinds (vacation collect codes) that the request services name through the
        // type: PermissionRequestAppService imports this entity's namespace and reads
        // VacationType.AnnualVacation and the others as codes.
        public const int AnnualVacation = 1;
        public const int DayOff = 2;
        public const int OfficialHoliday = 3;
        public const int MarriageLeave = 4;
    }
}
