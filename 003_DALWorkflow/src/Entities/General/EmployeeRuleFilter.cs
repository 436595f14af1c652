/*
 * Declares an employee rule filter with an int id, a CreateModify Audit and a collection of detail
 * rows.
 */
using System.Collections.Generic;

namespace DAL.Workflow.Entities.General
{
    public class EmployeeRuleFilter
    {
        public int EmployeeRuleFilterId { get; set; }
        public CreateModify Audit { get; set; }
        public ICollection<EmployeeRuleFilterDetail> EmployeeRuleFilterDetails { get; set; }
    }
}
