namespace Models.Workflow
{
    /// <summary>
    /// The state of a request (pending, accepted, refused) by its names.
    /// </summary>
    public class WfRequestStatusDto
    {
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
