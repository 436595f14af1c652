namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A signature on a rest-day compensation request.
    /// </summary>
    public class CompensationRequestForADayOfRestSignatureDto
    {
    }
}
