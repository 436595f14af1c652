/*
 * Entity whose only member is its integer key, OverTimeEventTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class OverTimeEventType
    {
        public int OverTimeEventTypeCode { get; set; }
    }
}
