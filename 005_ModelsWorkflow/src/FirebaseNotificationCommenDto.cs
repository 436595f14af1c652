using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// A mobile notification of a request to the users who must act on it.
    /// </summary>
    public class FirebaseNotificationCommenDto
    {
        public List<int> UserIdz { get; set; }
        public int RequestType { get; set; }
        public List<EmployeeDto> MailingList { get; set; }
        public int NotificationTemplateCode { get; set; }
        public FirebaseRequestDataDto FirebaseRequestDataDto { get; set; }
        public MobileNotificationTemplateDto MobileNotificationTemplate { get; set; }
        public int TrackCode { get; set; }
        public string SignatureLink { get; set; }
    }
}
