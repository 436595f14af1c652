namespace DAL.Workflow.Entities
{
    public class HelpdeskRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
