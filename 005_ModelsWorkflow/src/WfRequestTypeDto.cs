namespace Models.Workflow
{
    /// <summary>
    /// A request type: its names and the page its signature link opens.
    /// </summary>
    public class WfRequestTypeDto
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string SignatureUrl { get; set; }
    }
}
