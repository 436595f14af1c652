/*
 * Entity holding only its integer PublicationCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Publication
    {
        public int PublicationCode { get; set; }
    }
}
