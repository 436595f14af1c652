namespace DAL.Workflow.Entities.BasicData
{
    public class HealthCard
    {
        public int HealthCardCode { get; set; }
    }
}
