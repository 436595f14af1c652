namespace Models.Workflow
{
    /// <summary>
    /// A file attached to a request, by name (uploaded first into the user's temporary folder).
    /// </summary>
    public class RequestsFileDto
    {
        public string FileName { get; set; }
        public byte RequestTypeCode { get; set; }
    }
}
