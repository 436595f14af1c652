namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A finger area employee request row of the search grid.
    /// </summary>
    public class WfFingerAreaEmployeeRequestOutPutGridDto
    {
    }
}
