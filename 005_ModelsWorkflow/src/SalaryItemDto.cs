namespace Models.Workflow
{
    /// <summary>
    /// One salary band of an employee and its value.
    /// </summary>
    public class SalaryItemDto
    {
        public int BandCode { get; set; }
        public string BandName { get; set; }
        public double? ItemValue { get; set; }
        public double? Amount { get; set; }
    }
}
