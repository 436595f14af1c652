namespace DAL.Workflow.Entities.BasicData
{
    public class EmployeeLaborOffice
    {
        public int EmployeeLaborOfficeCode { get; set; }
    }
}
