namespace Models.Workflow
{
    /// <summary>
    /// The state of a request that a push notification carries to the mobile app.
    /// </summary>
    public enum FirebaseRequestStatus
    {
        New = 1,
    }
}
