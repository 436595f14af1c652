using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using System.IO;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Where the requests' attachments are kept on the server's disk: one folder per request under
    /// the WorkFlowFolder setting, named by request type (000) and request code (0000000).
    /// </summary>
    public class LocalStorageManagement
    {
        public string GetWorkFlowPathAttachment(double requestCode, RequestType requestType)
        {
            return Path.Combine(AppConfiguration.WorkFlowFolder ?? string.Empty, ((int)requestType).ToString("000"), requestCode.ToString("0000000"));
        }
    }
}
