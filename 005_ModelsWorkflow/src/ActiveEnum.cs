namespace Models.Workflow
{
    /// <summary>
    /// Whether a user is active.
    /// </summary>
    public enum ActiveEnum
    {
        NotActive = 0,
        Active = 1
    }
}
