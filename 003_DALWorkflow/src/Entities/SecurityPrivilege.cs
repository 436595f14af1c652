namespace DAL.Workflow.Entities
{
    public class SecurityPrivilege
    {
        public int SecurityPrivilegeCode { get; set; }
    }
}
