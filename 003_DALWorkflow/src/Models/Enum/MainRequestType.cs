namespace DAL.Workflow.Models.Enum
{
    /// <summary>
    /// MainType of a request: 0 the request itself, 1 its cancellation.
    /// </summary>
    public enum MainRequestType
    {
        Request = 0
    }
}
