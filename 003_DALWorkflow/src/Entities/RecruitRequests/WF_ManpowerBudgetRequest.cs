/*
 * Declares a manpower budget request keyed by MasterRequestCode, for a section, a short year and a
 * byte period.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_ManpowerBudgetRequest
    {
        public int MasterRequestCode { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public string SectionCode { get; set; }
    }
}
