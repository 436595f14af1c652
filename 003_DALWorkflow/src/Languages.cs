namespace DAL.Workflow
{
    /// <summary>
    /// The languages the program answers in; names and messages are chosen by it.
    /// </summary>
    public enum Languages
    {
        Arabic,
        English
    }
}
