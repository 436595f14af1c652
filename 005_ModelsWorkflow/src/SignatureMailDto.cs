namespace Models.Workflow
{
    /// <summary>
    /// The mails of a signature: the request and its track, who signed and how, the next signer,
    /// and the templates to the requester, to the next signer and to the users told after the track.
    /// </summary>
    public class SignatureMailDto
    {
        public int EmployeeId { get; set; }
        public int RequestCreatedBy { get; set; }
        public int NextUserTrackCode { get; set; }
        public int UserId { get; set; }
        public long RequestId { get; set; }
        public int RequestTypeId { get; set; }
        public int TrackCode { get; set; }
        public byte Approved { get; set; }
        public byte? DepartmentApproval { get; set; }
        public EmailTemplateDto emailTemplate { get; set; }
        public EmailTemplateDto sendingEmailTemplate { get; set; }
        public EmailTemplateDto emailTemplateAfterTrack { get; set; }
    }
}
