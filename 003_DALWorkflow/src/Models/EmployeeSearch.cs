namespace DAL.Workflow.Models
{
    /// <summary>
    /// Who searches employees: the acting user's location and own employee.
    /// </summary>
    public class EmployeeSearch
    {
        public byte? LocationCode { get; set; }
        public int EmpCode { get; set; }
    }
}
