namespace Models.Workflow
{
    /// <summary>
    /// The data a push notification carries to the mobile app: the request, the signature asked for, the request type and state.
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
