namespace DAL.Workflow.Entities
{
    public class MasterRequestsSignatureFile
    {
        public int MasterRequestSignatureFileCode { get; set; }
    }
}
