namespace Models.Workflow
{
    /// <summary>
    /// The delegation detail of a request: the delegation (EmpDelegations) it asks approval for.
    /// </summary>
    public class EmployeeDelegationRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int EmpDelegationCode { get; set; }
    }
}
