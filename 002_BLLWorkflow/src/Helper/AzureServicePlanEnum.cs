namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The Azure file share plan whose share (setting AzureStorage:Plan1) holds the attachments.
    /// </summary>
    public enum AzureServicePlanEnum
    {
        Plan1 = 1
    }
}
