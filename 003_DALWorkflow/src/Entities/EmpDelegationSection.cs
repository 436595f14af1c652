/*
 * Declares EmpDelegationSection, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class EmpDelegationSection
    {
        public int EmpDelegationSectionCode { get; set; }
    }
}
