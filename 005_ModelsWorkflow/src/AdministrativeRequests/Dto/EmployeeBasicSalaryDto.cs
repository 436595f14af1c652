namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// An employee's basic salary (the basic band of the salary details).
    /// </summary>
    public class EmployeeBasicSalaryDto
    {
        public int EmployeeCode { get; set; }
        public double Amount { get; set; }
    }
}
