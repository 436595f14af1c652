namespace Models.Workflow
{
    /// <summary>
    /// A security group of users.
    /// </summary>
    public class SecurityGroupDto
    {
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
