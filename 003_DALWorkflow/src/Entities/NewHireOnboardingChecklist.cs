/*
 * Declares NewHireOnboardingChecklist, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class NewHireOnboardingChecklist
    {
        public int NewHireOnboardingChecklistCode { get; set; }
    }
}
