namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A request for compensation for a rest day.
    /// </summary>
    public class CompensationRequestForADayOfRestDto
    {
    }
}
