/*
 * Declares an assignment request keyed by MasterRequestCode, with a string SectionCode.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class AssignmentRequest
    {
        public int MasterRequestCode { get; set; }
        public string SectionCode { get; set; }
    }
}
