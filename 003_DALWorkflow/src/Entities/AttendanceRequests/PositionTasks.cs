namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PositionTasks
    {
        public int PositionTasksCode { get; set; }
    }
}
