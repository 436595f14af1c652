namespace Models.Workflow
{
    /// <summary>
    /// Track user types by which a request's creator is resolved to an employee.
    /// </summary>
    public enum WFEmployeeTypes
    {
        Muwathaf = 15,
    }
}
