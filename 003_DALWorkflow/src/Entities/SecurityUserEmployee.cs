/*
 * Joins a security user to an employee by code, one pair per row.
 */
namespace DAL.Workflow.Entities
{
    public class SecurityUserEmployee
    {
        public int SecurityUserEmployeeCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
