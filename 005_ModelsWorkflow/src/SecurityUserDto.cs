namespace Models.Workflow
{
    /// <summary>
    /// A user as a request's signer: the user's names and the names of the user's employee.
    /// </summary>
    public class SecurityUserDto
    {
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public LookupNamesDto EmployeeCodeNavigation { get; set; }
    }
}
