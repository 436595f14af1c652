namespace DAL.Workflow.Entities
{
    public class WfEmployeeTrack
    {
        public int EmployeeTrackId { get; set; }
        public int? UserId { get; set; }
        public int RequestTypeId { get; set; }
        public int? TrackId { get; set; }
        public int? EmployeeCode { get; set; }
    }
}
