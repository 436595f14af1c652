/*
 * Declares JobOfferRequest, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class JobOfferRequest
    {
        public int JobOfferRequestCode { get; set; }
    }
}
