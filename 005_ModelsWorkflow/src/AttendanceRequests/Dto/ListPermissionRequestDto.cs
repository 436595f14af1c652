using System.Collections.Generic;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A saved permission request with the addresses its mail goes to.
    /// </summary>
    public class ListPermissionRequestDto
    {
        public List<EmployeeDto> lstMailAddresses { get; set; }
        public PermissionRequestDto PermissionRequest { get; set; }
    }
}
