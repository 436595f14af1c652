namespace DAL.Workflow.Models
{
    /// <summary>
    /// An employee's annual vacation balance at the close of one month.
    /// </summary>
    public class VacationsBalancesModel
    {
        public int PYear { get; set; }
        public int Period { get; set; }
        public double? TAnnual { get; set; }
    }
}
