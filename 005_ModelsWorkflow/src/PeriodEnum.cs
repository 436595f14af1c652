namespace Models.Workflow
{
    /// <summary>
    /// Config VacBalanceCalcPeriod: the period that a vacation balance is reckoned over.
    /// </summary>
    public enum PeriodEnum
    {
        VacationDue = 10
    }
}
