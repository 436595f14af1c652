namespace DAL.Workflow.Entities
{
    public class CostCenter
    {
        public string CostCenterCode { get; set; }
    }
}
