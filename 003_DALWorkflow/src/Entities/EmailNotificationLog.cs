/*
 * Declares EmailNotificationLog, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class EmailNotificationLog
    {
        public int EmailNotificationLogCode { get; set; }
    }
}
