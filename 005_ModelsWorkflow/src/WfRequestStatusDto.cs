namespace Models.Workflow
{
    /// <summary>
    /// A request state's names.
    /// </summary>
    public class WfRequestStatusDto
    {
        public byte RequestStatusCode { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
