namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a financial payment request.
    /// </summary>
    public class FinancialPaymentRequestFields : RequestFields
    {
    }
}
