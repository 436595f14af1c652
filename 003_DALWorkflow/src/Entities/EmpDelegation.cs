namespace DAL.Workflow.Entities
{
    public class EmpDelegation
    {
        public int EmpDelegationCode { get; set; }
    }
}
