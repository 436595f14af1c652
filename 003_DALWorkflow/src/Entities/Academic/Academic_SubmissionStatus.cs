/*
 * Entity holding only its integer SubmissionStatusCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_SubmissionStatus
    {
        public int SubmissionStatusCode { get; set; }
    }
}
