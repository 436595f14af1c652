namespace DAL.Workflow.Entities.FinancialRequests
{
    public class BonusesRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
