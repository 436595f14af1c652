/*
 * An entity carrying only the integer NewHireRequestSignatureCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewHireRequestSignature
    {
        public int NewHireRequestSignatureCode { get; set; }
    }
}
