namespace Models.Workflow
{
    /// <summary>
    /// The role an e-mail's addressee has towards a request, which picks its pending template.
    /// </summary>
    public enum EmployeeType
    {
        Employee = 1,
        SeniorFormEmployee = 2,
        RequestedEmployee = 3,
    }
}
