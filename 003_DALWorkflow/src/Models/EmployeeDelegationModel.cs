namespace DAL.Workflow.Models
{
    /// <summary>
    /// The user who signs in an approver's place under an active delegation.
    /// </summary>
    public class EmployeeDelegationModel
    {
        public int UserId { get; set; }
        public int EmployeeCode { get; set; }
        public byte Active { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
    }
}
