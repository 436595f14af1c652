namespace DAL.Workflow.Models
{
    /// <summary>
    /// An employee's fingerprint taken at an area point.
    /// </summary>
    public class EmployeeFingerAreaPointgModel
    {
    }
}
