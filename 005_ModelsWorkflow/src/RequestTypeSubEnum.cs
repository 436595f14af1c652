namespace Models.Workflow
{
    /// <summary>
    /// Request types kept as master requests beside those of RequestType.
    /// </summary>
    public enum RequestTypeSubEnum
    {
        EmployeeDelegationRequest = 122
    }
}
