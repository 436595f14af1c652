namespace DAL.Workflow.Models
{
    /// <summary>
    /// Request type codes of the recruitment and overtime requests; each equals the RequestTypeEnum code of the
    /// same request.
    /// </summary>
    public enum RequestTypes
    {
        AssignmentRequest = RequestTypeEnum.AssignmentRequest,
        TransferRequest = RequestTypeEnum.TransferRequest,
        Overtime = RequestTypeEnum.OverTimeRequest,
        OvertimeFinal = RequestTypeEnum.FinalOverTimeRequest
    }
}
