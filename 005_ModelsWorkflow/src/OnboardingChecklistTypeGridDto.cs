namespace Models.Workflow
{
    /// <summary>
    /// An onboarding checklist type row of the search grid.
    /// </summary>
    public class OnboardingChecklistTypeGridDto
    {
    }
}
