namespace Models.Workflow
{
    /// <summary>
    /// Privilege ids that the request services check (SecurityPrivileges).
    /// </summary>
    public enum Privileges
    {
        Provide_Workflow_Requests_At_Any_Time = 1132,
        Modify_Permission_Request_After_Signature = 1133
    }
}
