using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A new job request as it is saved: without MasterRequestCode it is added, with it edited.
    /// </summary>
    public class WfNewJobRequestSaveDto
    {
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? TrackCode { get; set; }
        public string Notes { get; set; }
        public string FileName { get; set; }
        public byte? MainType { get; set; }
        public int CreatedBy { get; set; }
        public int? ModifiedBy { get; set; }
        public NewJobRequestDto NewJobRequestNavigations { get; set; }
    }
}
