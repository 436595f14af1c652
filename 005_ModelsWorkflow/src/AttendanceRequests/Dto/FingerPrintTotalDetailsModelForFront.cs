namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A fingerprint request with all its details, for the front end.
    /// </summary>
    public class FingerPrintTotalDetailsModelForFront
    {
    }
}
