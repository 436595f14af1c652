namespace DAL.Workflow.Entities
{
    public class WfTrack
    {
        public int TrackId { get; set; }
    }
}
