namespace Models.Workflow
{
    /// <summary>
    /// Fixed numbers of vacation balances: a month's due accrues over MonthDays days.
    /// </summary>
    public static class BasicVacationData
    {
        public const int MonthDays = 30;
    }
}
