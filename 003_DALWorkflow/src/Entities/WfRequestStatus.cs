namespace DAL.Workflow.Entities
{
    public class WfRequestStatus
    {
        public byte RequestStatusCode { get; set; }
    }
}
