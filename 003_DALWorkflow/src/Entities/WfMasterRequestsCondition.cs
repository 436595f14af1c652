/*
 * Links a master request to one PositionCondition through MasterRequestCode and
 * PositionConditionCode, with each row keyed by its own code.
 */
using DAL.Workflow.Entities.BasicData;
namespace DAL.Workflow.Entities
{
    public class WfMasterRequestsCondition
    {
        public int MasterRequestConditionCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int PositionConditionCode { get; set; }
        public PositionCondition PositionConditionCodeNavigaton { get; set; }
    }
}
