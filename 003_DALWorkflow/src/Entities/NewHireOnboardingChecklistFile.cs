/*
 * Declares NewHireOnboardingChecklistFile, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class NewHireOnboardingChecklistFile
    {
        public int NewHireOnboardingChecklistFileCode { get; set; }
    }
}
