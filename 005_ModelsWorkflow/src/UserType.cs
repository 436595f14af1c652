namespace Models.Workflow
{
    /// <summary>
    /// Track step user types that the request services treat apart.
    /// </summary>
    public enum UserType
    {
        WfProcedureAdministrator = 5
    }
}
