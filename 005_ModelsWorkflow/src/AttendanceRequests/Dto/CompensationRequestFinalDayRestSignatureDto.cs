namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A final signature on a rest-day compensation request.
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureDto
    {
    }
}
