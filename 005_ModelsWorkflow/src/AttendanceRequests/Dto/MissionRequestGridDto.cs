namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A mission request row of the search grid.
    /// </summary>
    public class MissionRequestGridDto
    {
    }
}
