namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A fingerprint request signature row of the user's grid.
    /// </summary>
    public class FingerPrintRequestSignatureGridDto
    {
    }
}
