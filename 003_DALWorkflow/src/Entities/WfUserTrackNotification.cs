/*
 * An entity carrying only the integer UserTrackNotificationCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfUserTrackNotification
    {
        public int UserTrackNotificationCode { get; set; }
    }
}
