namespace Models.Workflow
{
    /// <summary>
    /// A mission's permission is for its departure or for its return.
    /// </summary>
    public enum PermissionFromTypeEnum
    {
        Departure = 1,
        Return = 2
    }
}
