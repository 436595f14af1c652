/*
 * An entity with one property, its integer NewEmployeesRequestCode, and nothing else.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewEmployeesRequest
    {
        public int NewEmployeesRequestCode { get; set; }
    }
}
