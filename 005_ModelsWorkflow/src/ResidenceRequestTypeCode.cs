namespace Models.Workflow
{
    /// <summary>
    /// The residence request types (ResidenceTypes): a first residence or a renewal.
    /// </summary>
    public enum ResidenceRequestTypeCode
    {
        New = 1,
        Renew = 2
    }
}
