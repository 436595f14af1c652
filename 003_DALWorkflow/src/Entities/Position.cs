namespace DAL.Workflow.Entities
{
    public class Position
    {
        public string PositionCode { get; set; }
    }
}
