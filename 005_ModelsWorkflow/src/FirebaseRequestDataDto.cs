namespace Models.Workflow
{
    /// <summary>
    /// The request that a mobile notification opens.
    /// </summary>
    public class FirebaseRequestDataDto
    {
        public long RequestId { get; set; }
        public long SignatureId { get; set; }
        public int RequestType { get; set; }
        public byte RequestStatus { get; set; }
        public int StepNumber { get; set; }
    }
}
