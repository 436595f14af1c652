namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The HR payment detail of a request: the hierarchy (division, section or department, by WFHirarchyTypeRealated) it is for.
    /// </summary>
    public class FinancialPaymentHrRequestOutPutDto
    {
        public int MasterRequestCode { get; set; }
        public string HirarchyCode { get; set; }
    }
}
