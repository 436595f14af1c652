namespace Models.Workflow
{
    /// <summary>
    /// The languages of the application, as CurrentLanguage numbers them.
    /// </summary>
    public enum ApplicationLanguages
    {
        Arabic = 1,
        English = 2,
    }
}
