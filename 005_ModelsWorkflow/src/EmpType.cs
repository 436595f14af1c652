namespace Models.Workflow
{
    /// <summary>
    /// The support team an e-mail goes to, which picks its template.
    /// </summary>
    public enum EmpType
    {
        GovernmentSupport = 1,
        ProjectSupport = 2,
    }
}
