namespace Models.Workflow
{
    /// <summary>
    /// The financial payment detail of a request.
    /// </summary>
    public class FinancialPaymentRequestDto
    {
        public int MasterRequestCode { get; set; }
    }
}
