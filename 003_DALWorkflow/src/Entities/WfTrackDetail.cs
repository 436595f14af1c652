namespace DAL.Workflow.Entities
{
    public class WfTrackDetail
    {
        public int TrackDetailCode { get; set; }
    }
}
