namespace Models.Workflow
{
    /// <summary>
    /// A request type as links and messages use it: the page its signatures are made on.
    /// </summary>
    public class WfRequestTypeDto
    {
        public int RequestTypeId { get; set; }
        public string SignatureUrl { get; set; }
    }
}
