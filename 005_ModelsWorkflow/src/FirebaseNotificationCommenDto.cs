using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// A push notification about a request: the users it goes to, the request and state it tells of, who acted, and its template.
    /// </summary>
    public class FirebaseNotificationCommenDto
    {
        public List<int> UserIdz { get; set; }
        public int RequestType { get; set; }
        public List<EmployeeDto> MailingList { get; set; }
        public byte TemplateStatus { get; set; }
        public EmployeeDto CurrentEmployeeDto { get; set; }
        public int CurrentUserCode { get; set; }
        public FirebaseRequestDataDto FirebaseRequestDataDto { get; set; }
        public MobileNotificationTemplateDto MobileNotificationTemplate { get; set; }
        public int NotificationTemplateCode { get; set; }
        public int TrackCode { get; set; }
        public string SignatureLink { get; set; }
        public int NextUserId { get; set; }
        public int AddBy { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public List<int> UsersNotifAfterTrack { get; set; }
        public MobileNotificationTemplateDto MobileNotificationTemplateAfterTrack { get; set; }
    }
}
