namespace Models.Workflow
{
    /// <summary>
    /// Request type codes of the administrative requests that have their own e-mail template.
    /// </summary>
    public enum AdministrativeRequestTypes
    {
        HR_Transfer = 28,
    }
}
