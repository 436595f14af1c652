namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A group of the program's users (SecurityUser.SecurityGroupCode), offered by the user-track form.
    /// </summary>
    public class SecurityGroup
    {
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
