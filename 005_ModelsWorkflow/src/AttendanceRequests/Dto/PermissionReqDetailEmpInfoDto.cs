namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A permission request with its employee's information.
    /// </summary>
    public class PermissionReqDetailEmpInfoDto
    {
        public PermissionRequestDto PermissionRequestNavigation { get; set; }
        public EmployeeInfoOutPutDto EmployeeInfoNavigation { get; set; }
    }
}
