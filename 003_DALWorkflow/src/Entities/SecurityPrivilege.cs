namespace DAL.Workflow.Entities
{
    public class SecurityPrivilege
    {
        public int SecurityPrivilegeCode { get; set; }
        public int? SecurityGroupCode { get; set; }
        public int PrivilegeCode { get; set; }
    }
}
