namespace DAL.Workflow.Entities
{
    public class WfMasterRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
