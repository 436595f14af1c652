namespace DAL.Workflow
{
    /// <summary>
    /// How an overtime is paid (OverTimeRequest.OvertimeEffectCode): the codes of AllowanceType,
    /// salary being its money.
    /// </summary>
    public enum OvertimeEffect
    {
        Salary = AllowanceType.Money,
        Balance = AllowanceType.Balance
    }
}
