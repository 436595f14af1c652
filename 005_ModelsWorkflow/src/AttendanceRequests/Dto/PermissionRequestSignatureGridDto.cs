namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A row of the signer's list of permission request signatures.
    /// </summary>
    public class PermissionRequestSignatureGridDto
    {
    }
}
