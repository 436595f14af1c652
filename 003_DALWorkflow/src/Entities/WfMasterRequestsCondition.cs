namespace DAL.Workflow.Entities
{
    public class WfMasterRequestsCondition
    {
        public int MasterRequestConditionCode { get; set; }
    }
}
