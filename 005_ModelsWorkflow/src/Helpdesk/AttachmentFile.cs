namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// A request file to upload to a work item: its name, content and size.
    /// </summary>
    public class AttachmentFile
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        public long Size { get; set; }
    }
}
