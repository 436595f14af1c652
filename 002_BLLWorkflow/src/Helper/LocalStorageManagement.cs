using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using System.IO;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Where a request's attachments are kept on the server's disk: under the WorkFlowFolder
    /// setting, a folder per request type and request (e.g. 002/0000015).
    /// </summary>
    public class LocalStorageManagement
    {
        public string GetWorkFlowPathAttachment(long requestId, RequestType requestType)
        {
            return Path.Combine(AppConfiguration.WorkFlowFolder ?? string.Empty, ((int)requestType).ToString("000"), requestId.ToString("0000000"));
        }
    }
}
