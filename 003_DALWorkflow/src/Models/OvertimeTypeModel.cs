namespace DAL.Workflow.Models
{
    /// <summary>
    /// An overtime type (WF_OvertimeType) as the payroll sync reads it.
    /// </summary>
    public class OvertimeTypeModel
    {
        public int? BandCode { get; set; }
        public double? BalanceFactor { get; set; }
    }
}
