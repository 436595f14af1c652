using Azure.Storage.Files.Shares;
using DAL.Workflow.ApplicationContext;
using System.Threading.Tasks;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A request's attachment folder on the Azure file share of a plan (settings
    /// AzureStorage:&lt;plan&gt;:ConnectionString and :ShareName): workFlowPath/requestType/id.
    /// </summary>
    public class AzureStorageManagement
    {
        private readonly ShareDirectoryClient _directory;

        public AzureStorageManagement(AzureServicePlanEnum plan, string workFlowPath, string id, string requestType)
        {
            string section = "AzureStorage:" + plan;
            var share = new ShareClient(AppConfiguration.Configuration[section + ":ConnectionString"], AppConfiguration.Configuration[section + ":ShareName"]);
            _directory = share.GetDirectoryClient(string.Join("/", workFlowPath, requestType, id).TrimStart('/'));
        }

        /// <summary>Deletes the folder with its files, when it exists.</summary>
        public async Task DeleteFolder()
        {
            if (!await _directory.ExistsAsync())
                return;
            await foreach (var item in _directory.GetFilesAndDirectoriesAsync())
            {
                if (!item.IsDirectory)
                    await _directory.DeleteFileAsync(item.Name);
            }
            await _directory.DeleteAsync();
        }
    }
}
