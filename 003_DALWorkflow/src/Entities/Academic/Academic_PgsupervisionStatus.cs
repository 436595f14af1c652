/*
 * Entity holding only its integer PgsupervisionStatusCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PgsupervisionStatus
    {
        public int PgsupervisionStatusCode { get; set; }
    }
}
