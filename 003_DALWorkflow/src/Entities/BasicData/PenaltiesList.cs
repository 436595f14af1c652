namespace DAL.Workflow.Entities.BasicData
{
    public class PenaltiesList
    {
        public short PenaltyCode { get; set; }
    }
}
