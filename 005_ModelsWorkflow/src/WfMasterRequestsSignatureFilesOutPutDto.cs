namespace Models.Workflow
{
    /// <summary>
    /// A file that a signer attached to a request, with the step of the signature.
    /// </summary>
    public class WfMasterRequestsSignatureFilesOutPutDto
    {
        public int MasterRequestSignatureFileCode { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public int StepNumber { get; set; }
    }
}
