/*
 * Declares a file attached to a request signature, with its name and type, linked by
 * MasterRequestSignatureCode to its WfMasterRequestsSignature.
 */
namespace DAL.Workflow.Entities
{
    public class MasterRequestsSignatureFile
    {
        public int MasterRequestSignatureFileCode { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public WfMasterRequestsSignature MasterRequestsSignature { get; set; }
    }
}
