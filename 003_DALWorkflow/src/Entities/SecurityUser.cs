/*
 * A program user with English and Arabic names, email, mobile, a byte Active flag and an optional
 * SecurityGroupCode. EmployeeCode is optional, so EmployeeCodeNavigation is null for users who
 * have no employee.
 */
namespace DAL.Workflow.Entities
{
    public class SecurityUser
    {
        public int SecurityUserCode { get; set; }
        public int? EmployeeCode { get; set; }
        public Employee EmployeeCodeNavigation { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public byte Active { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public int? SecurityGroupCode { get; set; }
    }
}
