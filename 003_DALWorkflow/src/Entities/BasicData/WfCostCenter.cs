/*
 * Declares WfCostCenter, keyed by an int code, unlike CostCenter's string code.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class WfCostCenter
    {
        public int CostCenterCode { get; set; }
    }
}
