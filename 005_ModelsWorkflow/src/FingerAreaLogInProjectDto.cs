namespace Models.Workflow
{
    /// <summary>
    /// A fingerprint logged in a project area.
    /// </summary>
    public class FingerAreaLogInProjectDto
    {
    }
}
