namespace DAL.Workflow.Models
{
    /// <summary>
    /// The request types as the overtime request's notices name them.
    /// </summary>
    public enum EnWfRequestType
    {
        OverTimeRequest = RequestTypeEnum.OverTimeRequest
    }
}
