namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A rest-day compensation request row of the search grid.
    /// </summary>
    public class CompensationRequestForADayOfRestGridDto
    {
    }
}
