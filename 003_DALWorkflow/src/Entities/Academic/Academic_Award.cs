namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Award
    {
        public int AwardCode { get; set; }
    }
}
