/*
 * Entity pairing a MasterRequestCode with an EmpDelegationCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class EmployeeDelegationRequest
    {
        public int MasterRequestCode { get; set; }
        public int EmpDelegationCode { get; set; }
    }
}
