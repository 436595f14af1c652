namespace DAL.Workflow
{
    /// <summary>
    /// Request types by their WF_RequestType id, as delegations name them (DelegationTypeId). The
    /// code does not give the number; it must match the row of the database.
    /// </summary>
    public enum RequestType
    {
        OverTimeRequestFinal = 47
    }
}
