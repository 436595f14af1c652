/*
 * Fingerprint type with an integer department-relation value, a by-project flag, and a collection
 * of its FingerPrintTypeDepartment rows.
 */
using System.Collections.Generic;

namespace DAL.Workflow.Entities.BasicData
{
    public class FingerPrintType
    {
        public int FingerPrintTypeCode { get; set; }
        public int DepartmentRelationType { get; set; }
        public ICollection<FingerPrintTypeDepartment> FingerPrintTypeDepartmentNavigation { get; set; }
        public bool FingerPrintByProject { get; set; }
    }
}
