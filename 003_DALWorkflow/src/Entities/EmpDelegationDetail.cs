namespace DAL.Workflow.Entities
{
    public class EmpDelegationDetail
    {
        public int EmpDelegationDetailCode { get; set; }
    }
}
