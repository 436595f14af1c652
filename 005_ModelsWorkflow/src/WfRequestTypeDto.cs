namespace Models.Workflow
{
    /// <summary>
    /// A request type with its names.
    /// </summary>
    public class WfRequestTypeDto
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
    }
}
