/*
 * Pairs a fingerprint type code with a string department code; it has no key property of its own.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class FingerPrintTypeDepartment
    {
        public int FingerPrintTypeCode { get; set; }
        public string DepartmentCode { get; set; }
    }
}
