using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using System.IO;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The local folders of request attachments: under the BranchWorkFlowFolder setting, one folder
    /// per request type (code padded to 3 digits) and request (code padded to 7 digits), as the
    /// Azure share keys them; the signers' files in a Signatures folder per step below it.
    /// </summary>
    public class LocalStorageManagement
    {
        public string GetWorkFlowPathAttachment(double requestCode, RequestType requestType)
        {
            return Path.Combine(AppConfiguration.BranchWorkFlowFolder ?? string.Empty, ((int)requestType).ToString("000"), requestCode.ToString("0000000"));
        }

        public string GetWorkFlowPathAttachmentForSignature(int requestCode, RequestType requestType, int stepNumber)
        {
            return Path.Combine(GetWorkFlowPathAttachment(requestCode, requestType), "Signatures", stepNumber.ToString());
        }

        public byte[] ReadFile(string path)
        {
            return File.ReadAllBytes(path);
        }
    }
}
