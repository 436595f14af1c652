namespace Models.Workflow
{
    /// <summary>
    /// A user as a request shows it: names and the employee behind the user.
    /// </summary>
    public class SecurityUserDto
    {
        public int SecurityUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public EmployeeDto EmployeeCodeNavigation { get; set; }
    }
}
