namespace DAL.Workflow.Entities
{
    public class Department
    {
        public string DepartmentCode { get; set; }
    }
}
