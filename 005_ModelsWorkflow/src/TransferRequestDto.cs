namespace Models.Workflow
{
    /// <summary>
    /// The transfer detail of a request.
    /// </summary>
    public class TransferRequestDto
    {
        public int MasterRequestCode { get; set; }
    }
}
