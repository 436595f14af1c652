/*
 * Declares a circulars decision: an IsDeleted flag, a CreateModify Audit, an employee filter
 * string, a type with its navigation, and collections of employee rows and file rows.
 */
using System.Collections.Generic;

namespace DAL.Workflow.Entities.General
{
    public class CircularsDecision
    {
        public int CircularsDecisionCode { get; set; }
        public bool IsDeleted { get; set; }
        public CreateModify Audit { get; set; }
        public string EmployeeFilter { get; set; }
        public int CircularsDecisionTypeCode { get; set; }
        public CircularsDecisionType CircularsDecisionTypeNavigation { get; set; }
        public ICollection<CircularsDecisionEmployee> CircularsDecisionEmployeesNavigations { get; set; }
        public ICollection<CircularsDecisionFile> CircularsDecisionFilesNavigations { get; set; }
    }
}
