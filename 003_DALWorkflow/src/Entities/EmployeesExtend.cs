namespace DAL.Workflow.Entities
{
    public class EmployeesExtend
    {
        public int EmployeeExtendCode { get; set; }
    }
}
