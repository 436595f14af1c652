namespace DAL.Workflow.Entities
{
    public class NotificationUser
    {
        public int NotificationUserCode { get; set; }
    }
}
