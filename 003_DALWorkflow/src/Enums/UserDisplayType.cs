namespace DAL.Workflow.Enums
{
    /// <summary>
    /// How a request type shows its pending signer (WF_RequestType.DisplayUserName): Departments
    /// shows the signer's employee name where the user has an employee; any other value the user name.
    /// </summary>
    public enum UserDisplayType
    {
        Departments = 0
    }
}
