using Azure.Storage.Files.Shares;
using DAL.Workflow.ApplicationContext;
using System.Threading.Tasks;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A request's attachment folder on an Azure file share (used when WFWorkedAzure is on): the
    /// share is the account name given, the folder is the request type's (3 digits) and within it
    /// the request's (7 digits). The storage account is the plan's connection string, setting
    /// AzureStorage:&lt;plan&gt;.
    /// </summary>
    public class AzureStorageManagement
    {
        private readonly ShareDirectoryClient _directory;

        public AzureStorageManagement(AzureServicePlanEnum plan, string accountName, string requestNumber, string requestType)
        {
            var connectionString = AppConfiguration.Configuration["AzureStorage:" + plan];
            _directory = new ShareClient(connectionString, accountName).GetDirectoryClient(requestType + "/" + requestNumber);
        }

        /// <summary>
        /// Deletes the request's folder with every file and folder in it; nothing when it does not
        /// exist.
        /// </summary>
        public async Task DeleteFolder()
        {
            await DeleteDirectory(_directory);
        }

        private static async Task DeleteDirectory(ShareDirectoryClient directory)
        {
            if (!(await directory.ExistsAsync()).Value)
                return;
            await foreach (var item in directory.GetFilesAndDirectoriesAsync())
            {
                if (item.IsDirectory)
                    await DeleteDirectory(directory.GetSubdirectoryClient(item.Name));
                else
                    await directory.DeleteFileAsync(item.Name);
            }
            await directory.DeleteAsync();
        }
    }
}
