/*
 * Declares a rule filter detail row, linked to its filter by EmployeeRuleFilterId.
 */
namespace DAL.Workflow.Entities.General
{
    public class EmployeeRuleFilterDetail
    {
        public int EmployeeRuleFilterDetailId { get; set; }
        public int EmployeeRuleFilterId { get; set; }
    }
}
