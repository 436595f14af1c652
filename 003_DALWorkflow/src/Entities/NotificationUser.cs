/*
 * Declares one user's link to a notification, joined by NotificationCode, with an IsRead flag.
 */
namespace DAL.Workflow.Entities
{
    public class NotificationUser
    {
        public int NotificationUserCode { get; set; }
        public int NotificationCode { get; set; }
        public int UserId { get; set; }
        public bool IsRead { get; set; }
    }
}
