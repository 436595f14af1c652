/*
 * Carries the filters of a request search and the page to return, with PagingRequest from the
 * paging extension library; most filters are nullable so a caller can leave them unset, but
 * SrchUserId is a plain int and is zero when not given.
 */
using SST.ExtensionMethods.Paging;
using System;

namespace Models.Workflow
{
    /// <summary>
    /// Search of requests: the request type, the searching user, the main type (new request or
    /// cancellation), the action date and the page.
    /// </summary>
    public class RequestSearchDto
    {
        public int? SrchRequestType { get; set; }
        public int SrchUserId { get; set; }
        public int? SrchMainType { get; set; }
        public DateTime? SrchActionDate { get; set; }
        public PagingRequest PagingRequest { get; set; }
        /// <summary>
        /// The three Dept flags name the same three states as RequestStatusEnum (pending, approved,
        /// refused), and all start false.
        /// </summary>
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }
        public bool DeptRefused { get; set; }
        public int? SrchEmployeeId { get; set; }
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public int? SrchMasterRequestCode { get; set; }
        public string SrchSection { get; set; }
        public string SrchDivision { get; set; }
        public string SrchDepartment { get; set; }
        /// <summary>
        /// Request dates, creation dates and signature dates each come as a From and To pair that
        /// bounds a range.
        /// </summary>
        public DateTime? FromRequestDate { get; set; }
        public DateTime? ToRequestDate { get; set; }
        public DateTime? FromCreationDate { get; set; }
        public DateTime? ToCreationDate { get; set; }
        public DateTime? SrchSignatureFromDate { get; set; }
        public DateTime? SrchSignatureToDate { get; set; }
        public byte? SrchOvertimeEffectCode { get; set; }
    }
}
