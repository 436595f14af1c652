/*
 * Declares WF_Keeping, an entity that carries only its int KeepingCode key.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_Keeping
    {
        public int KeepingCode { get; set; }
    }
}
