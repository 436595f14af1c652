/*
 * An entity carrying only the integer NewHireRequestFileCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewHireRequestFiles
    {
        public int NewHireRequestFileCode { get; set; }
    }
}
