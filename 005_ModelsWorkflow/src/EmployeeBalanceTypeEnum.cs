namespace Models.Workflow
{
    /// <summary>
    /// The month that an employee's vacation balance is read for.
    /// </summary>
    public enum EmployeeBalanceTypeEnum
    {
        EmployeeBalanceForThismonth = 1,
        EmployeeVacationAnnual = 2,
        EmployeeVacationUpTo = 3,
        EmployeeVacationAnnualBalance = 4
    }
}
