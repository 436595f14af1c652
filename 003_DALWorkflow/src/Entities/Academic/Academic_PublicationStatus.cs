/*
 * Entity holding only its integer PublicationStatusCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PublicationStatus
    {
        public int PublicationStatusCode { get; set; }
    }
}
