/*
 * Declares WF_KeepingTypes, an entity that carries only its int KeepingTypeCode key.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_KeepingTypes
    {
        public int KeepingTypeCode { get; set; }
    }
}
