namespace Models.Workflow
{
    /// <summary>
    /// A file attached to a request; Filebase64 carries its content when it is read or uploaded.
    /// </summary>
    public class WfMasterRequestsFileDto
    {
        public int MasterRequestFileCode { get; set; }
        public int MasterRequestCode { get; set; }
        public string FileName { get; set; }
        public string Filebase64 { get; set; }
        public string FileType { get; set; }
    }
}
