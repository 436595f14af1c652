/*
 * Declares SetUpType, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class SetUpType
    {
        public int SetUpTypeCode { get; set; }
    }
}
