namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A rest-day compensation signature row of the user's grid.
    /// </summary>
    public class CompensationRequestForADayOfRestSignatureGridDto
    {
    }
}
