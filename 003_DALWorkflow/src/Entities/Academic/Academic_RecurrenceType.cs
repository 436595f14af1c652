/*
 * Entity holding only its integer RecurrenceTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_RecurrenceType
    {
        public int RecurrenceTypeCode { get; set; }
    }
}
