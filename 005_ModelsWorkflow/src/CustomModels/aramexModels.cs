namespace Models.Workflow.CustomModels
{
    /// <summary>
    /// The models of the Aramex shipping service, which MasterRequestsAppService imports statically
    /// (under the BLL's name, whose BLL.Workflow.Models namespace would hide Models.Workflow from the
    /// BLL's own qualified names); no request service here calls that service, so it holds none yet.
    /// </summary>
    public static class aramexModels
    {
    }
}
