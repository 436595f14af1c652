/*
 * Gathers what one resignation request carries between screens and storage: the request's own
 * columns, display names resolved alongside them, and child collections for signatures,
 * replacements and disclaimer files. Each Gregorian date sits next to a Hijri string that is set
 * separately, so changing one does not update the other. The type holds no logic; nullable members
 * mark values that may be missing, while non-nullable ones fall back to their defaults.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A resignation request: the employee and the date they leave, the reason, the track and its
    /// signatures, the department's and HR's decisions, the disclaimer that goes with it, who
    /// replaces the employee in the organization, and the names shown with it.
    /// </summary>
    public class ResignationRequestDto
    {
        /// <summary>
        /// The code is nullable, unlike EmployeeCode and TrackCode, which read as 0 when not set.
        /// </summary>
        public int? ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string PositionName { get; set; }
        public string SectionName { get; set; }
        public string DepartmentName { get; set; }
        public DateTime ResignationDate { get; set; }
        public string ResignationDateHijri { get; set; }
        public int? ResignationReasonCode { get; set; }
        public string ResignationReasonName { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public byte HRApproval { get; set; }
        public string HRApprovalName { get; set; }
        public string HRApprovalComment { get; set; }
        /// <summary>
        /// HR's decision date is nullable, while CreationDate and ResignationDate are not and read
        /// as DateTime.MinValue if never assigned.
        /// </summary>
        public DateTime? HrapprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public string CreatorName { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        /// <summary>
        /// Closed is a bool?, so null is a third state apart from false.
        /// </summary>
        public bool? Closed { get; set; }
        public byte MainType { get; set; }
        public int? CancelRequestNumber { get; set; }
        public DateTime? PostingDate { get; set; }
        public string PostingDateHijri { get; set; }
        public string AttachementFilePath { get; set; }
        public bool IsTermsAndConditionsRead { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool IsFromMobile { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public DateTime? DisclaimerDate { get; set; }
        public int? DisclaimerTrackCode { get; set; }
        public byte? DisclaimerDepartmentApproval { get; set; }
        /// <summary>
        /// The navigation objects and the lists below are not initialized here, so they are null
        /// until assigned and a reader must check before use.
        /// </summary>
        public LookupNamesDto EmployeesCodeNavigation { get; set; }
        public LookupNamesDto CreatorUserNavigation { get; set; }
        public LookupNamesDto ResignationReasonCodeNavigation { get; set; }
        public WfRequestStatusDto DepartmentApprovalStatusNavigation { get; set; }
        public WfRequestStatusDto HRApprovalStatusNavigation { get; set; }
        public List<ResignationRequestSignatureDto> ResignationRequestSignatures { get; set; }
        public List<ReplacementOrganizationStructureDto> ReplacementOrganizationStructures { get; set; }
        public List<RequestSignaturesFileDto> DisclaimerRequestSignatureFils { get; set; }
    }
}
