namespace Models.Workflow
{
    /// <summary>
    /// Who issued a request, as a track user type that resolves its creator.
    /// </summary>
    public enum RequestIssuerType
    {
        Admin = 1,
    }
}
