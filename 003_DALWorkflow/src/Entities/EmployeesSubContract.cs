namespace DAL.Workflow.Entities
{
    /// <summary>
    /// Keyed by Serial, as the payroll sync numbers EmployeesSubContracts rows.
    /// </summary>
    public class EmployeesSubContract
    {
        public int Serial { get; set; }
    }
}
