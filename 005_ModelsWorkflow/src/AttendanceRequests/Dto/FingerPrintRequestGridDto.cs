namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A fingerprint request row of the search grid.
    /// </summary>
    public class FingerPrintRequestGridDto
    {
    }
}
