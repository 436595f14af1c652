namespace DAL.Workflow
{
    /// <summary>
    /// The languages the program shows names in.
    /// </summary>
    public enum Languages
    {
        Arabic = 1,
        English = 2,
        // The name the new-job requests give Arabic.
        ar = Arabic
    }
}
