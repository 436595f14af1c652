namespace Models.Workflow
{
    /// <summary>
    /// A file that a signer of a request attached: the request, the signature, its step and the
    /// signer's name.
    /// </summary>
    public class RequestSignaturesFileDto
    {
        public int RequestSignaturesFileCode { get; set; }
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int SignatureId { get; set; }
        public string FileName { get; set; }
        public int StepNumber { get; set; }
        public string SigUserName { get; set; }
    }
}
