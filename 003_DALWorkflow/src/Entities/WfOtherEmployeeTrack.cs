namespace DAL.Workflow.Entities
{
    public class WfOtherEmployeeTrack
    {
        public int OtherEmployeeTrackCode { get; set; }
    }
}
