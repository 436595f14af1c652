/*
 * Entity holding only its integer PublicationTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PublicationType
    {
        public int PublicationTypeCode { get; set; }
    }
}
