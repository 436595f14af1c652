using System;

namespace Models.Workflow
{
    /// <summary>
    /// A workflow request as the request services read and show it: its codes, dates, state and
    /// who created it.
    /// </summary>
    public class WfMasterRequestDto
    {
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeFullName { get; set; }
        public string PositionName { get; set; }
        public string SectionName { get; set; }
        public string DepartmentName { get; set; }
        public DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int? TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public string Notes { get; set; }
        public short DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string UserPendingName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool? Canceled { get; set; }
        public byte? MainType { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedByUser { get; set; }
        public string FileName { get; set; }
    }
}
