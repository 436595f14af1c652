namespace DAL.Workflow.Entities
{
    public class WfMasterRequestsFile
    {
        public int MasterRequestFileCode { get; set; }
    }
}
