namespace DAL.Workflow.Entities
{
    public class VacationDue
    {
        public int EmployeeCode { get; set; }
        public short PYear { get; set; }
    }
}
