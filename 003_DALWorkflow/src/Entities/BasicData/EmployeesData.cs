/*
 * Entity whose only member is its integer key, EmployeesDataCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class EmployeesData
    {
        public int EmployeesDataCode { get; set; }
    }
}
