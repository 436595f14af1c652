namespace Models.Workflow
{
    /// <summary>
    /// Config keys (ConfigParameters) of the vacation balance rules, read by name.
    /// </summary>
    public enum WFConfigParameters
    {
        WFVacationBalanceSource,
        Wf_DisplayVacationsBalanceDependsOnStartEndPeriod,
        WFMonthOfEndYear,
        WFStartPeriodTransaction,
        VacIgnorePlacementVacationBalance,
        VacBalanceCalcPeriod,
        VacDayoffBalanceCalcPeriod,
        VacHolidayBalanceCalcPeriod,
        VacOtherBalanceCalcPeriod,
        ReadTimeAttandancePayRoll
    }
}
