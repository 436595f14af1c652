namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The Azure storage plan (account) that attachments are kept in; each has its connection
    /// string in the AzureStorage settings section under its name.
    /// </summary>
    public enum AzureServicePlanEnum
    {
        Plan1 = 1
    }
}
