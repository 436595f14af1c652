namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a transfer request: the transfer date.
    /// </summary>
    public class TransferRequestFields : RequestFields
    {
        public string TransferDate { get; set; }
    }
}
