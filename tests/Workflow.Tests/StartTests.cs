/*
 * Checks work the program does while its host starts. Each test builds its own WorkflowFactory,
 * some with settings overridden through WorkflowFactory.With, and disposes it once CreateClient
 * has started the host. The tests cover the Hangfire dashboard answering, SQL update scripts from
 * a folder being applied once and in number order, and small copies being made of employee
 * pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Workflow.Tests
{
    public class StartTests
    {
        [Fact]
        public async System.Threading.Tasks.Task HangfireDashboardAnswers()
        {
            using var factory = new WorkflowFactory();
            var response = await factory.CreateClient().GetAsync("/hangfire");
            Assert.True(response.IsSuccessStatusCode);
            Assert.Contains("Hangfire Dashboard", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public void UpdateScriptsRunOnceInNumberOrderAndFailedScriptsRunBatchByBatch()
        {
            // Dropping both tables makes the run start with no record of scripts already applied.
            WorkflowFactory.Scalar("DROP TABLE IF EXISTS ConfigurationUpdates; DROP TABLE IF EXISTS update_test");
            // The setting keeps the trailing slash, matching how the paths below are built by
            // concatenation.
            string folder = Path.Combine(Path.GetTempPath(), "scripts-" + Guid.NewGuid()) + "/";
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "table-2.txt", "CREATE TABLE update_test (id int);");
            // A GO line splits this script into two batches, each run on its own.
            File.WriteAllText(folder + "rows-10.txt", "INSERT INTO update_test VALUES (1);\nGO\nINSERT INTO update_test VALUES (2);");
            var settings = new Dictionary<string, string> { ["SqlScriptFolderPath"] = folder };

            using (var factory = WorkflowFactory.With(settings)) factory.CreateClient();
            Assert.Equal(2L, WorkflowFactory.Scalar("SELECT count(*) FROM update_test"));
            // Numeric order puts table-2 before rows-10, whereas text order would run the inserts
            // before the table exists.
            Assert.Equal("2,10", WorkflowFactory.Scalar("SELECT string_agg(ConfigurationNo::text, ',' ORDER BY ConfigurationNo) FROM ConfigurationUpdates"));

            using (var factory = WorkflowFactory.With(settings)) factory.CreateClient();
            // On the second start the count stays at 2, because scripts already recorded in
            // ConfigurationUpdates are not run again.
            Assert.Equal(2L, WorkflowFactory.Scalar("SELECT count(*) FROM update_test"));
        }

        [Fact]
        public void EmployeePicturesGetASmallCopy()
        {
            string erp = Path.Combine(Path.GetTempPath(), "erp-" + Guid.NewGuid());
            string images = erp + "_DC/Main/EmployeesImage/";
            string guid = Guid.NewGuid().ToString();
            // The numbered folder and the GUID folder get a small copy, the photos folder gets
            // none, and the 16 folder already has a 1.png.
            foreach (var folder in new[] { "15", guid, "photos", "16" })
            {
                Directory.CreateDirectory(images + folder);
                using var picture = new Bitmap(200, 275);
                picture.Save(images + folder + "/0.png", ImageFormat.Png);
            }
            File.WriteAllText(images + "16/1.png", "kept");

            using (var factory = WorkflowFactory.With(new Dictionary<string, string> { ["ErpPhysicalPath"] = erp })) factory.CreateClient();

            foreach (var folder in new[] { "15", guid })
            {
                using var small = Image.FromFile(images + folder + "/1.png");
                // The 200 by 275 picture is reduced to 40 by 55, a fifth in each direction.
                Assert.Equal(new Size(40, 55), small.Size);
            }
            Assert.False(File.Exists(images + "photos/1.png"));
            // An existing 1.png is left as it was and not overwritten.
            Assert.Equal("kept", File.ReadAllText(images + "16/1.png"));
        }
    }
}
