namespace DAL.Workflow.Models
{
    /// <summary>
    /// The user types (UserTypes rows) by which a track step names its approver relative to the
    /// requester. The section manager is type 1 and the employee type 15, as the request services
    /// pass them; the other numbers were chosen here and must match the production UserTypes rows.
    /// </summary>
    public enum UserTypeEnum
    {
        SectionManager = 1,
        DepartmentManager = 2,
        DivisionManager = 3,
        SpecificUser = 4,
        Employee = 15
    }
}
