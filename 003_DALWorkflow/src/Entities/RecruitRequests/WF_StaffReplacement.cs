/*
 * An entity carrying only the integer StaffReplacementCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_StaffReplacement
    {
        public int StaffReplacementCode { get; set; }
    }
}
