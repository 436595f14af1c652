namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A financial payment type.
    /// </summary>
    public class FinancialPaymentTypeDto
    {
    }
}
