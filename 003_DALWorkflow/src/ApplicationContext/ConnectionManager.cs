using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// The branches that the settings' Branches section names, each with its data center folder
    /// and its databases. The first branch is the current one.
    /// </summary>
    public static class ConnectionManager
    {
        public static List<BranchConnection> BranchLst =>
            AppConfiguration.Configuration.GetSection("Branches").Get<List<BranchConnection>>() ?? new List<BranchConnection>();

        public static string BranchConnectionString =>
            BranchLst.FirstOrDefault()?.BranchConnectionString ?? new AppConfiguration().sqlConnectionString;

        public static string PayrollConnectionString => BranchLst.FirstOrDefault()?.PayrollConnectionString;

        public static string CountryCode => BranchLst.FirstOrDefault()?.CountryCode;

        private static readonly System.Threading.AsyncLocal<int> _actionBy = new System.Threading.AsyncLocal<int>();

        /// <summary>Who acts in the current call (the user code), set by the caller.</summary>
        public static int ActionBy
        {
            get => _actionBy.Value;
            set => _actionBy.Value = value;
        }

        public static ClientInfo Client => AppConfiguration.Configuration.GetSection("Client").Get<ClientInfo>() ?? new ClientInfo();


        /// <summary>Whether messages also go out on WhatsApp (the HasWhatsAppService setting).</summary>
        public static bool HasWhatsAppService => AppConfiguration.Configuration.GetValue<bool>("HasWhatsAppService");

        /// <summary>
        /// The database of a branch: the branch at that position of Branches (0 is the current one).
        /// </summary>
        public static string GetConnectionStringByBranch(int branchId)
        {
            return BranchLst.ElementAtOrDefault(branchId)?.BranchConnectionString ?? BranchConnectionString;
        }

    }

    public class BranchConnection
    {
        public string DCenterFolderName { get; set; }
        public string BranchConnectionString { get; set; }
        public string PayrollConnectionString { get; set; }
        public string CountryCode { get; set; }
    }
}
