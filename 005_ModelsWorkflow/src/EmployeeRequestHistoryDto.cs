namespace Models.Workflow
{
    /// <summary>
    /// A request of an employee's request history.
    /// </summary>
    public class EmployeeRequestHistoryDto
    {
    }
}
