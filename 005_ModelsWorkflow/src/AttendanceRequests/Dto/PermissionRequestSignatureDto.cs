namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A signature of a permission request, as its signer reads and saves it.
    /// </summary>
    public class PermissionRequestSignatureDto
    {
    }
}
