namespace DAL.Workflow.Entities
{
    public class Notification
    {
        public int NotificationCode { get; set; }
    }
}
