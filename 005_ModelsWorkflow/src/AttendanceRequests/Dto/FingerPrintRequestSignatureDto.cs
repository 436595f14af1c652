namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A signature on a fingerprint request.
    /// </summary>
    public class FingerPrintRequestSignatureDto
    {
    }
}
