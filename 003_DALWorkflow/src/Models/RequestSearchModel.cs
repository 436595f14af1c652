/*
 * Carries a request-list search and, by implementing IPagingSearch, supplies the PagingRequest
 * that the paging code reads.
 */
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// The search that request lists take: who searches, the filters or the quick-search text, and
    /// the page asked for.
    /// </summary>
    public class RequestSearchModel : IPagingSearch
    {
        public PagingRequest PagingRequest { get; set; }
        /// <summary>
        /// The id of the searching user, a plain int that reads 0 when unset.
        /// </summary>
        public int SrchUserId { get; set; }
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public int? SrchRequestType { get; set; }
        public int? SrchMasterRequestCode { get; set; }
        public int? SrchMainType { get; set; }
        public int? SrchEmployeeId { get; set; }
        public string SrchSection { get; set; }
        public string SrchDivision { get; set; }
        public string SrchDepartment { get; set; }
        /// <summary>
        /// Not initialised, so it is null unless the caller fills it; readers must handle both null
        /// and empty.
        /// </summary>
        public List<string> SrchDivisionList { get; set; }
        /// <summary>
        /// Each date filter is a pair of nullable From and To ends, so either end can be absent.
        /// </summary>
        public DateTime? FromRequestDate { get; set; }
        public DateTime? ToRequestDate { get; set; }
        public DateTime? FromCreationDate { get; set; }
        public DateTime? ToCreationDate { get; set; }
        public DateTime? SrchSignatureFromDate { get; set; }
        public DateTime? SrchSignatureToDate { get; set; }
        /// <summary>
        /// The three department approval flags are independent of one another and default to false.
        /// </summary>
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }
        public bool DeptRefused { get; set; }
        public byte? SrcOvertimeEffectCode { get; set; }
        public byte? SrchOvertimeEffectCode { get; set; }
    }
}
