namespace Models.Workflow
{
    /// <summary>
    /// Mobile notification types (NotificationTemplates.NotificationTypeCode) of a final-approval
    /// signature: approved, refused, or acted on while other signers remain. The code does not give
    /// the numbers; they must match the production rows.
    /// </summary>
    public enum NotificationTemplates
    {
        OvertimeFinalApproved = 201,
        OvertimeFinalRefused = 202,
        OvertimeFinalAcceptedAndTakenSignatureAction = 203
    }
}
