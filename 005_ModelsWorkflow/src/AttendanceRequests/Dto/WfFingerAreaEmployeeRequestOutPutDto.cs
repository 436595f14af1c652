namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A finger area employee request.
    /// </summary>
    public class WfFingerAreaEmployeeRequestOutPutDto
    {
    }
}
