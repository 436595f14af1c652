namespace Models.Workflow
{
    /// <summary>
    /// A request state (pending, approved, refused) with its Arabic and English names.
    /// </summary>
    public class WfRequestStatusDto
    {
        public byte RequestStatusCode { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
