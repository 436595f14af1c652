namespace Models.Workflow
{
    /// <summary>
    /// A security group of users.
    /// </summary>
    public class SecurityGroupDto
    {
    }
}
