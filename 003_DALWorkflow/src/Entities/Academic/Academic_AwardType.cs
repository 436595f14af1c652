namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AwardType
    {
        public int AwardTypeCode { get; set; }
    }
}
