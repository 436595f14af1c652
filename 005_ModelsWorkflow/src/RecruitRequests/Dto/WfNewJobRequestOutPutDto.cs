using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A new job request as it is read back: the request, its new job (with its conditions) and, for
    /// a cancellation, its parent.
    /// </summary>
    public class WfNewJobRequestOutPutDto
    {
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? TrackCode { get; set; }
        public string Notes { get; set; }
        public string FileName { get; set; }
        public short DepartmentApproval { get; set; }
        public bool? Canceled { get; set; }
        public byte? MainType { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool TrackCanceledExist { get; set; }
        public bool IsEdit { get; set; }
        public NewJobRequestDto NewJobRequestNavigations { get; set; }
        public WfNewJobRequestOutPutDto ParentRequestNavigation { get; set; }
    }
}
