namespace Models.Workflow
{
    /// <summary>
    /// A permission covers a late arrival or an early leave.
    /// </summary>
    public enum TimePermissionsKindEnum
    {
        ComeLateMinutes = 1,
        OutEarlyMinutes = 2
    }
}
