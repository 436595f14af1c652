namespace Models.Workflow
{
    /// <summary>
    /// Screens whose privilege (SecurityPrivileges of the user's group) a service checks.
    /// </summary>
    public enum SecurityScreen
    {
        GenResidenceReqDefinition = 32
    }
}
