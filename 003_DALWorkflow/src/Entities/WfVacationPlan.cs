/*
 * An entity carrying only the integer VacationPlanCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfVacationPlan
    {
        public int VacationPlanCode { get; set; }
    }
}
