/*
 * Declares one delegation detail row, which holds a type id and points to its EmpDelegation by
 * EmpDelegationCode.
 */
namespace DAL.Workflow.Entities
{
    public class EmpDelegationDetail
    {
        public int EmpDelegationDetailCode { get; set; }
        public int EmpDelegationCode { get; set; }
        public int DelegationTypeId { get; set; }
    }
}
