namespace DAL.Workflow.Models
{
    /// <summary>
    /// User types by which a service finds the employee of a given user: the IT employee is the
    /// user named by code (UserTypeEnum.SpecificUser).
    /// </summary>
    public enum UserTypes
    {
        ITEmployee = UserTypeEnum.SpecificUser
    }
}
