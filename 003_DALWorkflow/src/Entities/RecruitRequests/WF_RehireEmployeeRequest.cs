/*
 * An entity carrying only the integer RehireEmployeeRequestCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_RehireEmployeeRequest
    {
        public int RehireEmployeeRequestCode { get; set; }
    }
}
