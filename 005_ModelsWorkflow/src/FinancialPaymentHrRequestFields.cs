namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of an HR financial payment request: the hierarchy it is for.
    /// </summary>
    public class FinancialPaymentHrRequestFields : RequestFields
    {
        public string HirarchyName { get; set; }
        public string HirarchyNameAr { get; set; }
    }
}
