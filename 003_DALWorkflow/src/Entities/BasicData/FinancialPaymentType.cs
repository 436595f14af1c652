/*
 * Payment type with a flag for a different track and an integer RelatedTo value.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class FinancialPaymentType
    {
        public int FinancialPaymentTypeCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public int RelatedTo { get; set; }
    }
}
