namespace Models.Workflow
{
    /// <summary>
    /// An onboarding checklist type.
    /// </summary>
    public class OnboardingChecklistTypeDto
    {
    }
}
