/*
 * Has EF Core's migrator write the SQL Server up and down scripts without connecting to a server,
 * then checks which migrations and statements they contain and in what order. Scripts swaps the
 * shared static configuration for in-memory values while it builds the context.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Workflow.Tests
{
    public class MigrationTests
    {
        /// <summary>The migrator's SQL Server scripts, generated offline: no server is reached.</summary>
        private static (List<string> Ids, string Up, string Down) Scripts()
        {
            // The static configuration is shared with every other test, so it is saved here and
            // put back in the finally block even if generating the scripts throws.
            IConfiguration saved = AppConfiguration.Configuration;
            AppConfiguration.Configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["DatabaseProvider"] = "SqlServer",
                ["sqlConnectionString"] = "Server=localhost;Database=Workflow;Trusted_Connection=True"
            }).Build();
            try
            {
                var options = new DbContextOptionsBuilder<WorkflowContext>();
                options.UseWorkflowDatabase(new AppConfiguration().sqlConnectionString);
                using var context = new WorkflowContext(options.Options);
                var migrator = context.GetService<IMigrator>();
                var ids = context.Database.GetMigrations().ToList();
                // With no arguments the migrator scripts every migration from an empty database;
                // the second call goes from the last id back to InitialDatabase and so reverts all
                // of them.
                return (ids, migrator.GenerateScript(), migrator.GenerateScript(ids.Last(), Migration.InitialDatabase));
            }
            finally
            {
                AppConfiguration.Configuration = saved;
            }
        }

        [Fact]
        public void UpScriptsEveryMigrationInIdOrderAndDownUndoesIt()
        {
            var (ids, up, down) = Scripts();

            Assert.Equal(12, ids.Count);
            // Each migration records its id in the history table with this VALUES text. A position
            // of -1 means the id is missing, and positions that are already sorted mean the ids
            // appear in ascending order.
            var positions = ids.Select(id => up.IndexOf($"VALUES (N'{id}'")).ToList();
            Assert.DoesNotContain(-1, positions);
            Assert.Equal(positions.OrderBy(p => p), positions);
            Assert.Contains("ALTER TABLE [WF_FinancialPaymentType] ADD [TrackId] int NULL;", up);
            Assert.Contains("INSERT INTO dbo.SystemMenu", up);
            int created = up.IndexOf("CREATE TABLE [dbo].[FingerPrintTypeDepartments]");
            int dropped = up.IndexOf("DROP TABLE [dbo].[FingerPrintTypeDepartments]");
            // LastIndexOf finds the second CREATE; if there were only one, recreated would equal
            // created and the check below would fail.
            int recreated = up.LastIndexOf("CREATE TABLE [dbo].[FingerPrintTypeDepartments]");
            Assert.True(created >= 0 && created < dropped && dropped < recreated);
            Assert.Contains("PRIMARY KEY ([FingerPrintTypeCode], [DepartmentCode])", up);
            Assert.Contains("REFERENCES [dbo].[FingerPrintTypes] ([FingerPrintTypeCode]) ON DELETE CASCADE", up);

            foreach (string id in ids)
                Assert.Contains($"WHERE [MigrationId] = N'{id}'", down);
            Assert.Contains("ALTER TABLE [WF_FinancialPaymentType] DROP COLUMN [TrackId];", down);
            // Split gives one more piece than there are matches, so two drops give three pieces.
            Assert.Equal(2, down.Split("DROP TABLE [dbo].[FingerPrintTypeDepartments]").Length - 1);
        }
    }
}
