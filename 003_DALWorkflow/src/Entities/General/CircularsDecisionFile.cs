namespace DAL.Workflow.Entities.General
{
    public class CircularsDecisionFile
    {
        public int CircularsDecisionFileCode { get; set; }
    }
}
