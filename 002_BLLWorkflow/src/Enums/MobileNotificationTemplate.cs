namespace BLL.Workflow.Enums
{
    /// <summary>
    /// Mobile notification types (NotificationTemplates.NotificationTypeCode) sent once the last
    /// final-approval signature decides an overtime request. The code does not give the numbers;
    /// they must match the production rows.
    /// </summary>
    public enum MobileNotificationTemplate
    {
        OvertimeFinalAfterLastSignatureApproved = 204,
        OvertimeFinalAfterLastSignatureRefused = 205
    }
}
