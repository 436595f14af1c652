namespace BLL.Workflow.Models.CustomModels
{
    /// <summary>
    /// The models of the Aramex shipping service, which MasterRequestsAppService imports statically;
    /// no request service here calls that service, so it holds none yet.
    /// </summary>
    public static class aramexModels
    {
    }
}
