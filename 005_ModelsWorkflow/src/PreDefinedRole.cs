namespace Models.Workflow
{
    /// <summary>
    /// Predefined approver roles of a track step (a user type), as resolved from the requester.
    /// </summary>
    public enum PreDefinedRole
    {
        ManagerialDeputy = 15,
    }
}
