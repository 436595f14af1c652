namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A missed fingerprint request.
    /// </summary>
    public class FingerPrintRequestDto
    {
    }
}
