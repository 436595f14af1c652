namespace DAL.Workflow.Models
{
    /// <summary>
    /// One salary band of an employee: its value and the band's name in the requested language.
    /// </summary>
    public class SalaryItemModel
    {
        public int BandCode { get; set; }
        public string BandName { get; set; }
        public double? ItemValue { get; set; }
        public double? Amount { get; set; }
    }
}
