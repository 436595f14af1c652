namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ActivityType
    {
        public int ActivityTypeCode { get; set; }
    }
}
