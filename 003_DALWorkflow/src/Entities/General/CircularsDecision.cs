namespace DAL.Workflow.Entities.General
{
    public class CircularsDecision
    {
        public int CircularsDecisionCode { get; set; }
        public bool IsDeleted { get; set; }
    }
}
