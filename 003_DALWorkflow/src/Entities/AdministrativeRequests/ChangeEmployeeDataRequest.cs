/*
 * Entity holding only the integer MasterRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ChangeEmployeeDataRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
