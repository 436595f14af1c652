namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A mission request.
    /// </summary>
    public class MissionRequestOutPutDto
    {
    }
}
