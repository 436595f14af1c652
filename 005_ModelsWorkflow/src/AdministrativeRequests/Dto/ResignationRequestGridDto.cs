/*
 * Shapes one row of the resignation list: the request's key fields, the names of its decisions,
 * who it is pending on, and flags such as IsEdit and DisplayDisclaimerStatus. Every value is
 * filled by the query that builds the rows; the type derives nothing.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A row of the resignation requests list: the request, its decisions and who it waits on, and
    /// the state of its disclaimer.
    /// </summary>
    public class ResignationRequestGridDto
    {
        public int ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public DateTime ResignationDate { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? PostingDate { get; set; }
        public string ResignationName { get; set; }
        public string Comment { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        public bool HaveAnyApproval { get; set; }
        /// <summary>
        /// Closed is a plain bool here, so a null from a bool? source has to be mapped to true or
        /// false when the row is built.
        /// </summary>
        public bool Closed { get; set; }
        public byte MainType { get; set; }
        public string DisclaimerApprovalState { get; set; }
        public string UserPendingName { get; set; }
        public bool TrackCanceledExist { get; set; }
        public bool IsEdit { get; set; }
        public string DisclaimerApprovalName { get; set; }
        public bool DisplayDisclaimerStatus { get; set; }
    }
}
