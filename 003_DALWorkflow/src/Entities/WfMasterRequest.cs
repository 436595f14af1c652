namespace DAL.Workflow.Entities
{
    public class WfMasterRequest
    {
        public int MasterRequestCode { get; set; }
        public int? CancelRequestNumber { get; set; }
    }
}
