namespace Models.Workflow
{
    /// <summary>
    /// Config WFVacationBalanceSource: the table that vacation balances are read from.
    /// </summary>
    public enum VacationBalanceSourceEnum
    {
        VacationDue = 1,
        VacationsBalances = 2
    }
}
