/*
 * Describes one row of the residence request search grid, pairing the master request's tracking
 * fields with the residence data shown beside them. It is a plain carrier: no member computes
 * anything, so every value, including the display names, is filled by the query that builds the
 * rows.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A residence request in the search grid: its residence data (the parent's, for a request on another one), state and who acts next.
    /// </summary>
    public class ResidenceRequestOutPutGridDto
    {
        public string ResidenceRequestTypeName { get; set; }
        /// <summary>
        /// The five fees are separate nullable amounts; a null fee is absent rather than zero, so
        /// any total must skip the nulls or give them a default.
        /// </summary>
        public double? Fee1 { get; set; }
        public double? Fee2 { get; set; }
        public double? Fee3 { get; set; }
        public double? Fee4 { get; set; }
        public double? Fee5 { get; set; }
        public string PaymentNo { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string UserPendingName { get; set; }
        public DateTime RequestDate { get; set; }
        public int MasterRequestCode { get; set; }
        public int? TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public string Notes { get; set; }
        public short DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public byte MainType { get; set; }
        public bool IsEdit { get; set; }
        public string CreatedByUser { get; set; }
        public string TrackName { get; set; }
        public bool TrackCanceledExist { get; set; }
    }
}
