/*
 * Declares WF_HireCandidateRequest, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_HireCandidateRequest
    {
        public int HireCandidateRequestCode { get; set; }
    }
}
