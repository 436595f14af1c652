/*
 * Flattens a new job request into a list row: names such as TrackName, CreatedByUser and
 * UserPendingName stand in for navigations, and CreationDateHijri carries the creation date as
 * text.
 */
using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A new job request as the list of requests shows it.
    /// </summary>
    public class WfNewJobRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public string JobName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string UserPendingName { get; set; }
        public DateTime RequestDate { get; set; }
        public int? TrackCode { get; set; }
        public string TrackName { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedByUser { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Unlike WfNewJobRequestOutPutDto, DepartmentApproval is a byte here rather than a short,
        /// and Canceled and MainType are not nullable, so a null from that shape has to become a
        /// value.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public byte MainType { get; set; }
        public bool TrackCanceledExist { get; set; }
        public bool IsEdit { get; set; }
    }
}
