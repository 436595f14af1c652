/*
 * An entity carrying only its integer NewHireRequestCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewHireRequest
    {
        public int NewHireRequestCode { get; set; }
    }
}
