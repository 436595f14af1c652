/*
 * Declares a casual request section row, linked to its request by CasualRequestCode.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_CasualRequestSection
    {
        public int CasualRequestSectionCode { get; set; }
        public int CasualRequestCode { get; set; }
    }
}
