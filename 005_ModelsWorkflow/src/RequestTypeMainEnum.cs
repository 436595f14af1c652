namespace Models.Workflow
{
    /// <summary>
    /// A request's main type (WfMasterRequest.MainType): a request of its own, or one that acts on a parent request.
    /// </summary>
    public enum RequestTypeMainEnum
    {
        NormalRequest = 0
    }
}
