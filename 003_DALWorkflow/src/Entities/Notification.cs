/*
 * Declares a notification with a date, subject, body and creator, pointing to one request by
 * RequestTypeId and RequestId. Per-user read state is kept in NotificationUser rows.
 */
using System;

namespace DAL.Workflow.Entities
{
    public class Notification
    {
        public int NotificationCode { get; set; }
        public DateTime NotificationDate { get; set; }
        public int RequestTypeId { get; set; }
        public int RequestId { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int CreatedBy { get; set; }
    }
}
