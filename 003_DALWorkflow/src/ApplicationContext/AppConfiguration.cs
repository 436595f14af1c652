using Microsoft.Extensions.Configuration;
using System;
using System.Globalization;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// The program's settings: appsettings.json beside the program and environment variables, or
    /// the host's configuration once Startup hands it over.
    /// </summary>
    public class AppConfiguration
    {
        public static IConfiguration Configuration { get; set; } = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json", true)
            .AddEnvironmentVariables()
            .Build();

        public string sqlConnectionString => Configuration["sqlConnectionString"];
        /// <summary>SqlServer (default) or PostgreSQL.</summary>
        public static string DatabaseProvider => Configuration["DatabaseProvider"] ?? "SqlServer";
        public static bool IsPostgreSql => string.Equals(DatabaseProvider, "PostgreSQL", StringComparison.OrdinalIgnoreCase);
        public static bool CreateDatabaseSchema => Configuration.GetValue<bool>("CreateDatabaseSchema");
        public static string SqlScriptFolderPath => Configuration["SqlScriptFolderPath"];
        public static string ErpPhysicalPath => Configuration["ErpPhysicalPath"];
        /// <summary>The language names are shown in: the CurrentLanguage setting, Arabic by default.</summary>
        public static Languages CurrentLanguage => Enum.TryParse(Configuration["CurrentLanguage"], out Languages language) ? language : Languages.Arabic;
        /// <summary>Where uploaded files wait before a request takes them; ends in a separator.</summary>
        public static string TempArchiveFolder => Configuration["TempArchiveFolder"];
        /// <summary>The folder under TempArchiveFolder that the acting user's uploads wait in.</summary>
        public static string CurrentUserFolderName => Configuration["CurrentUserFolderName"] ?? string.Empty;
        /// <summary>The Azure file share of the requests' attachments (WFWorkedAzure).</summary>
        public static string WorkFlowFolder => Configuration["WorkFlowFolder"];
        /// <summary>The local folder of the branch's request attachments.</summary>
        public static string BranchWorkFlowFolder => Configuration["BranchWorkFlowFolder"];
        /// <summary>The address of the workflow site that signature links lead to.</summary>
        public static string WorkflowSiteUrl => Configuration["WorkflowSiteUrl"];
        public static bool IsHijri => Configuration.GetValue<bool>("IsHijri");
    }
}
