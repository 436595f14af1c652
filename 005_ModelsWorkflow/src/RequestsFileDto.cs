namespace Models.Workflow
{
    /// <summary>
    /// A file attached to a request.
    /// </summary>
    public class RequestsFileDto
    {
        public string FileName { get; set; }
        public byte RequestTypeCode { get; set; }
    }
}
