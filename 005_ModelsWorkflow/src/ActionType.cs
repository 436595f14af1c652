namespace Models.Workflow
{
    /// <summary>
    /// What a call does: lookups of the current branch (Filter) or a save, whose mail is the new-request one (Save).
    /// </summary>
    public enum ActionType
    {
        Filter = 0,
        Save = 1
    }
}
