/*
 * Entity holding only its integer PgsupervisionPublicationCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PgsupervisionPublication
    {
        public int PgsupervisionPublicationCode { get; set; }
    }
}
