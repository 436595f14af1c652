/*
 * Loan type with a visibility flag and two child collections, details and splits; each child row
 * points back through LoanTypeCode.
 */
using System.Collections.Generic;

namespace DAL.Workflow.Entities.BasicData
{
    public class LoanType
    {
        public int LoanTypeCode { get; set; }
        public bool IsVisible { get; set; }
        public ICollection<LoanTypeDetials> LoanTypeDetialsNavigation { get; set; }
        public ICollection<LoanTypeSplit> LoanTypeSplitNavigation { get; set; }
    }
}
