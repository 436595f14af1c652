namespace DAL.Workflow.Models
{
    /// <summary>
    /// Privileges (SecurityPrivilege.PrivilegeCode) that the resignation request checks: printing
    /// the disclaimer's signature files, and filing a resignation without the notice days. The code
    /// does not give the numbers; they must match the production rows.
    /// </summary>
    public enum Privilege
    {
        PrintDisclaimerRequest = 1201,
        ResignationRequestWithinTwentyDaysAfterJoining = 1202
    }
}
