namespace DAL.Workflow.Models
{
    /// <summary>
    /// A salary band of a new hire request (WF_SalaryDetail).
    /// </summary>
    public class SalaryDetailModel
    {
        public int BandCode { get; set; }
        public double? Amount { get; set; }
        public byte? CurrencyCode { get; set; }
        public double? LocalAmount { get; set; }
        public bool? Insurable { get; set; }
        public long NewHireRequestCode { get; set; }
        public string LocalAmountNumberingEn { get; set; }
        public string LocalAmountNumberingAr { get; set; }
    }
}
