/*
 * A file attached to a master request, with its name and type held as text.
 */
namespace DAL.Workflow.Entities
{
    public class WfMasterRequestsFile
    {
        public int MasterRequestFileCode { get; set; }
        public int MasterRequestCode { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
    }
}
