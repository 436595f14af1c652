namespace DAL.Workflow.Entities
{
    public class Employee
    {
        public int EmployeeCode { get; set; }
        public string DepartmentCode { get; set; }
    }
}
