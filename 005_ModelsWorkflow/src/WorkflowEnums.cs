namespace Models.Workflow
{
    /// <summary>
    /// The codes of the vacation balance rules.
    /// </summary>
    public static class WorkflowEnums
    {
        /// <summary>Config WFVacationBalanceSource: the table that balances are read from.</summary>
        public enum VacationBalanceSource
        {
            VacationsDue = 1,
            VacationsBalance = 2
        }

        /// <summary>The balance kinds that vacation types collect into (VacationType.VacationCollectCode).</summary>
        public enum VacationCollectCode
        {
            Vacations = 1,
            DayOff = 2,
            Holidays = 3,
            Missions = 4
        }

        /// <summary>Whether an employee's holidays are reckoned by year or by month (CalculateAccordCode).</summary>
        public enum CalculateAccord
        {
            Monthly = 1,
            Yearly = 2
        }

        /// <summary>
        /// Configs VacBalanceCalcPeriod, VacDayoffBalanceCalcPeriod, VacHolidayBalanceCalcPeriod and
        /// VacOtherBalanceCalcPeriod: the day a balance is reckoned at, for each kind.
        /// </summary>
        public enum VacationBalanceCalculationPeriod
        {
            VIAHRPAY_FromBeginningOfMonthPeriod = 1,
            VIAHRPAY_FromEndOfMonthPeriodForecast = 2,
            VIAHRPAY_FromEndOfMonthPeriod = 3,
            VIAHRPAY_FromVacationFirstDay = 4,
            VIAHRPAY_FromVacationLastDay = 5,
            CurrentMonthStartPeriod = 6,
            Wf_DayOff_BalanceCalcPeriod_FromBeginningYear = 11,
            Wf_DayOff_BalanceCalcPeriod_FromEndOfCurentMonth = 12,
            Wf_DayOff_BalanceCalcPeriod_FromEndOfMonth = 13,
            Wf_DayOff_VacationFirstDayPeriod = 14,
            Wf_DayOff_VacationLastDayPeriod = 15,
            Wf_Holiday_BalanceCalcPeriod_FromBeginningYear = 21,
            Wf_Holiday_BalanceCalcPeriod_FromEndOfCurentMonth = 22,
            Wf_Holiday_BalanceCalcPeriod_FromEndOfMonth = 23,
            Wf_Holiday_VacationFirstDayPeriod = 24,
            Wf_Holiday_VacationLastDayPeriod = 25,
            WF_Other_BalanceCalcPeriod_FromBeginningYear = 31,
            WF_Other_BalanceCalcPeriod_FromEndOfCurentMonth = 32,
            WF_Other_BalanceCalcPeriod_FromEndOfMonth = 33,
            WF_Other_VacationFirstDayPeriod = 34,
            WF_Other_VacationLastDayPeriod = 35
        }
    }
}
