namespace Models.Workflow
{
    /// <summary>
    /// The data a push notification carries to the mobile app: the request, the signature asked for, the request type and state.
    /// </summary>
    public class FirebaseRequestDataDto
    {
        public int RequestId { get; set; }
        public int SignatureId { get; set; }
        public int RequestType { get; set; }
        public byte RequestStatus { get; set; }
    }
}
