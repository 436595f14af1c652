namespace DAL.Workflow.Entities
{
    public class WfEmployeeTrack
    {
        public int EmployeeTrackId { get; set; }
    }
}
