namespace DAL.Workflow.Models
{
    /// <summary>
    /// Request type codes of the recruitment requests; each equals the RequestTypeEnum code of the
    /// same request.
    /// </summary>
    public enum RequestTypes
    {
        AssignmentRequest = RequestTypeEnum.AssignmentRequest,
        TransferRequest = RequestTypeEnum.TransferRequest
    }
}
