namespace DAL.Workflow.Entities
{
    /// <summary>
    /// One salary band of an employee (table Salary_Details): the amount of the band.
    /// </summary>
    public class SalaryDetail
    {
        public int EmployeeCode { get; set; }
        public int BandCode { get; set; }
        public double? Amount { get; set; }
        public Basis BandCodeNavigation { get; set; }
    }
}
