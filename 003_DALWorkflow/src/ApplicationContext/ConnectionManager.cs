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

        /// <summary>The country the program runs for (setting CountryCode), e.g. "EG".</summary>
        public static string CountryCode => AppConfiguration.Configuration["CountryCode"];
    }

    public class BranchConnection
    {
        public string DCenterFolderName { get; set; }
        public string BranchConnectionString { get; set; }
        public string PayrollConnectionString { get; set; }
    }
}
