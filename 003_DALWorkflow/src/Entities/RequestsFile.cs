/*
 * Names a file attached to a request, identified by a long RequestId plus source and type codes.
 */
namespace DAL.Workflow.Entities
{
    public class RequestsFile
    {
        public int RequestsFileCode { get; set; }
        public long RequestId { get; set; }
        public int RequestSourceCode { get; set; }
        public byte RequestTypeCode { get; set; }
        public string FileName { get; set; }
    }
}
