/*
 * Links a job request to one condition: MasterRequestCode ties it to WF_NewJobRequest and
 * ConditionCode to Condition.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewJobRequestCondition
    {
        public int MasterRequestCode { get; set; }
        public int ConditionCode { get; set; }
        public Condition ConditionCodeNavigation { get; set; }
    }
}
