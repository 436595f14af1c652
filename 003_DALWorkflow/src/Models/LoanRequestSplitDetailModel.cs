namespace DAL.Workflow.Models
{
    /// <summary>
    /// One part of a split loan (WF_LoanRequestSplitDetail).
    /// </summary>
    public class LoanRequestSplitDetailModel
    {
        public double LoanPercentage { get; set; }
        public byte? CalculateNumber { get; set; }
        public int InstallmentsCount { get; set; }
        public byte? Period { get; set; }
        public short? PYear { get; set; }
    }
}
