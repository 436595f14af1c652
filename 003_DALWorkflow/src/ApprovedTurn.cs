namespace DAL.Workflow
{
    /// <summary>
    /// A request signature's turn: the first approver holds it (0) when the request is made, the
    /// later ones wait as reviewers until their step comes.
    /// </summary>
    public enum ApprovedTurn
    {
        Current = 0,
        Reviewer = 1
    }
}
