/*
 * An entity carrying only its integer NewHireRequestConditionCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewHireRequestCondition
    {
        public int NewHireRequestConditionCode { get; set; }
    }
}
