/*
 * Declares OnboardingChecklistType, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class OnboardingChecklistType
    {
        public int OnboardingChecklistTypeCode { get; set; }
    }
}
