namespace Models.Workflow
{
    /// <summary>
    /// A signature's answer: agreed (an approval along the way) or approved.
    /// </summary>
    public enum ApprovedRequest
    {
        Agree = 1,
        Approved = 3
    }
}
