namespace DAL.Workflow.Entities.BasicData
{
    public class EmployeeGrades
    {
        public int EmployeeGradeCode { get; set; }
    }
}
