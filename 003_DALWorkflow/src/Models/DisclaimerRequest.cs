namespace DAL.Workflow.Models
{
    /// <summary>
    /// When a resignation's disclaimer request is opened (config value
    /// WFResignationAddDisclaimerRequest): before the resignation is submitted (the employee files
    /// it), while it is approved, or as soon as it is submitted. Any other value opens none.
    /// </summary>
    public enum DisclaimerRequest
    {
        BeforeSubmittingResignationRequest = 1,
        DuringSubmittingResignationRequest = 2,
        AfterSubmittingResignationRequest = 3
    }
}
