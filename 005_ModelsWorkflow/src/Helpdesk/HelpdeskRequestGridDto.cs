/*
 * Holds one help-desk request as a flat list row: type, status and module as code plus name, the
 * Azure DevOps work item number, audit stamps and approval state.
 */
using System;

namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// A help-desk request as the list of requests shows it.
    /// </summary>
    public class HelpdeskRequestGridDto
    {
        /// <summary>
        /// Nullable here but int in HealthCertificateRequestGridDto, so code handling both grids
        /// must allow for null.
        /// </summary>
        public int? MasterRequestCode { get; set; }
        public string Title { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public string HelpdeskTypeName { get; set; }
        public int HelpdeskStatusCode { get; set; }
        public string HelpdeskStatusName { get; set; }
        /// <summary>
        /// Nullable, so a row may have no work item number.
        /// </summary>
        public int? AzureDevOpsWorkItemId { get; set; }
        public int? AppModuleCode { get; set; }
        public string AppModuleName { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public bool? Canceled { get; set; }
        public DateTime RequestDate { get; set; }
        public bool HaveAnyApproval { get; set; }
        /// <summary>
        /// Byte here but short in HealthCertificateRequestGridDto; either one needs a cast to
        /// compare with DepartmentApprovalStatus.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string UserPendingName { get; set; }
        public string Notes { get; set; }
        public bool TrackCanceledExist { get; set; }
        public bool IsEdit { get; set; }
    }
}
