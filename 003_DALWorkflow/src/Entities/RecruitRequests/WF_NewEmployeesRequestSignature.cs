/*
 * An entity with one property, the integer NewEmployeesRequestSignatureCode, and nothing else.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewEmployeesRequestSignature
    {
        public int NewEmployeesRequestSignatureCode { get; set; }
    }
}
