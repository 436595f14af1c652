/*
 * Carries one combined vacation request across the form: header fields on the request, the
 * employee and the approvals, the list of parts in CombinedVacationsRequestDetails, uploaded files
 * and balance figures. Because the flat vacation fields hold one part while the list holds all of
 * them, the two can disagree unless the caller keeps them in step. The four lists are created
 * empty, while the two balance detail objects start null.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A combined vacation request: one request (UnitNumber) of one or more vacation parts (CombinedVacationsRequestDetails), each saved as a vacation request row; the flat part fields carry the part being saved.
    /// </summary>
    public class CombinedVacationRequestDto
    {
        public int? VacationRequestId { get; set; }
        /// <summary>
        /// UnitNumber is a long and never null, while VacationRequestId is an int? that can be
        /// empty.
        /// </summary>
        public long UnitNumber { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeCodes { get; set; }
        public string EmployeeName { get; set; }
        public string PositionName { get; set; }
        public string SectionName { get; set; }
        public string DepartmentName { get; set; }
        public string LocationName { get; set; }
        public int TrackCode { get; set; }
        public byte VacationTypeId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public bool ShowVacationTime { get; set; }
        /// <summary>
        /// DaysCount is an int here but a byte in each detail, so copying it into a part needs a
        /// cast; unchecked, 300 becomes 44 (300 - 256).
        /// </summary>
        public int DaysCount { get; set; }
        public byte EffectDaysCount { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public string MissionPlace { get; set; }
        public int? MissionPlaceCode { get; set; }
        public string Comment { get; set; }
        public int AddBy { get; set; }
        public string AddByName { get; set; }
        public DateTime AddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public byte Hrapproval { get; set; }
        public string HRApprovalName { get; set; }
        public DateTime? HrapprovalDate { get; set; }
        public string HrapprovalDateHijri { get; set; }
        public string HrapprovalComment { get; set; }
        /// <summary>
        /// MainType is an int on this type, although the other request types here hold it as a
        /// byte.
        /// </summary>
        public int MainType { get; set; }
        public byte? Status { get; set; }
        public bool Canceled { get; set; }
        public bool HaveAnyApproval { get; set; }
        /// <summary>
        /// Both balances are double? and stay null when not set; arithmetic on a null one yields
        /// null rather than a number.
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
        public string ReplacementEmployeeName { get; set; }
        public bool IsMissionRequest { get; set; }
        public bool DisplayFromSig { get; set; }
        public bool ProvideWorkflowAtAnyTime { get; set; }
        /// <summary>
        /// These lists start empty, so a reader can enumerate them without a null check unless a
        /// caller assigns null.
        /// </summary>
        public List<string> VacationTypeNameList { get; set; } = new List<string>();
        public List<string> VacationTypeNameArList { get; set; } = new List<string>();
        public List<CombinedVacationsRequestDetailDto> CombinedVacationsRequestDetails { get; set; } = new List<CombinedVacationsRequestDetailDto>();
        public List<RequestsFileDto> RequestsFiles { get; set; } = new List<RequestsFileDto>();
        public bool ShowEstimatedBalance { get; set; }
        /// <summary>
        /// Unlike the lists, both balance detail objects are null until assigned.
        /// </summary>
        public VacationBalanceDetailsDto VacationCurrentBalance { get; set; }
        public VacationBalanceDetailsDto VacationEstimatedBalance { get; set; }
    }
}
