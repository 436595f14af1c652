/*
 * Holds one health certificate request as a flat search-grid row: the employee and type as code
 * plus name, audit stamps, approval state as a code and a name, and flags the grid reads.
 */
using System;

namespace Models.Workflow
{
    /// <summary>
    /// A health certificate request in the search grid.
    /// </summary>
    public class HealthCertificateRequestGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string HealthCertificateTypeName { get; set; }
        public int HealthCertificateTypeCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public bool? Canceled { get; set; }
        public DateTime RequestDate { get; set; }
        public bool HaveAnyApproval { get; set; }
        /// <summary>
        /// Kept as a short, while DepartmentApprovalStatus is int-based, so comparing this value
        /// with its members takes a cast.
        /// </summary>
        public short DepartmentApproval { get; set; }
        /// <summary>
        /// Byte, the MainType enum's underlying type, so a cast to MainType loses nothing: 0 is
        /// Normal and 1 is Canceled.
        /// </summary>
        public byte MainType { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string Notes { get; set; }
        public bool TrackCanceledExist { get; set; }
        public string SectionName { get; set; }
        public string UserPendingName { get; set; }
        public bool IsEdit { get; set; }
    }
}
