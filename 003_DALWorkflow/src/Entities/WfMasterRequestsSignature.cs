namespace DAL.Workflow.Entities
{
    public class WfMasterRequestsSignature
    {
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
    }
}
