namespace DAL.Workflow.Entities.General
{
    public class EmployeeRuleFilter
    {
        public int EmployeeRuleFilterId { get; set; }
    }
}
