namespace DAL.Workflow.Entities.BasicData
{
    public class ResignationReason
    {
        public int ResignationReasonCode { get; set; }
    }
}
