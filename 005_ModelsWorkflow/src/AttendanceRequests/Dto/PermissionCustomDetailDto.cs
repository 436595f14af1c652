using Models.Workflow.AttendanceSheet.Dto;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A permission request for the signature screen, with the employee's attendance of the day.
    /// </summary>
    public class PermissionCustomDetailDto
    {
        public PermissionRequestDto PermissionRequestNavigation { get; set; }
        public TimeAttendanceDto TimeAttendance { get; set; }
        public EmployeeInfoOutPutDto EmployeeInfo { get; set; }
        public string ShiftType { get; set; }
        public int PermissionCountPerMonth { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
    }
}
