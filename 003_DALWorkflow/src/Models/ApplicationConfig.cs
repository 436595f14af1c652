namespace DAL.Workflow.Models
{
    /// <summary>
    /// ConfigParameter keys of the resignation request, read by name (Convert.ToString of the
    /// member).
    /// </summary>
    public enum ApplicationConfig
    {
        WFResignationAddDisclaimerRequest,
        WFWorkedAzure,
        WFDaysNumDisclaimerBeforResignationDate,
        AlternateReceiveEmail,
        WfOnlyEmployeeAddResignationRequest,
        WFMustRequestBeforeDays,
        WFMustRequestBeforeDaysforeignUser,
        WFAttachmentMandatory,
        WFDeleteSignatureAndAddInRequestModified
    }
}
