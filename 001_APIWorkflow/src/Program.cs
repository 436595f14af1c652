/*
 * Starts the web host through Startup and holds startup maintenance helpers plus a sample model.
 * UpdateDataBaseWithFile.Update applies numbered SQL text scripts from a configured folder whose
 * numbers the database has not yet recorded, and records each number after trying its script.
 * CopyEmpPicture makes 40 by 55 thumbnails of employee photos in each branch's data folder. Both
 * read their settings from ApplicationContext and swallow every exception, so a failure can leave
 * work partly done and reports nothing to the caller.
 */
using DAL.Workflow;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Repositories;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace API.Workflow
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args)
        {
            return Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder=> { webBuilder.UseStartup<Startup>(); });
        }
    }

    public static class UpdateDataBaseWithFile
    {
        public static void Update()
        {
            try
            {
                string copiedFilesFolder = ApplicationContext.AppConfiguration.SqlScriptFolderPath;
                DirectoryInfo d = new DirectoryInfo(copiedFilesFolder);
                FileInfo[] Files = d.GetFiles("*.txt"); //Getting Text files
                if (Files.Length == 0)
                    return;
                // Sorts numerically by the text between the first '-' and the next '.', so x-2.txt
                // runs before x-10.txt. A name with no '-' or a non-numeric part throws here, and
                // the outer catch then ends the update before any script runs.
                List<FileInfo> files = Files.OrderBy(p => Int32.Parse(p.Name.Split('-')[1].Split('.')[0])).ToList();
                IDatabaseConfigurationRepo repoDatabaseconfig = new DatabaseConfigurationRepo();
                repoDatabaseconfig.CreateConfigurationUpdatesTable();
                var updatedNoLst = repoDatabaseconfig.GetConfigurationUpdateNumbers();
                // Filtering and recording use Convert.ToInt16, so a number above 32767 throws
                // OverflowException and the outer catch stops the whole update.
                files = files.Where(x => !updatedNoLst.Contains(Convert.ToInt16(x.Name.Split('-')[1].Split('.')[0]))).ToList();
                foreach (var fileInfo in files)
                {
                    // This is plain concatenation, so SqlScriptFolderPath must end with a
                    // directory separator or the path will not point into the folder.
                    string str = copiedFilesFolder + fileInfo.Name;
                    try
                    {
                        repoDatabaseconfig.ExecuteFile(File.ReadAllText(str));
                    }
                    catch (Exception)
                    {
                        if (File.ReadAllText(str).Length > 0)
                        {
                            string script = File.ReadAllText(str);
                            // If the whole script fails as one batch, it is split on lines holding
                            // only GO, in any letter case. Each batch then runs alone, and batch
                            // failures are ignored so that later batches still run.
                            string[] queries = Regex.Split(script, @"^\s*GO\s*$",
                                RegexOptions.Multiline | RegexOptions.IgnoreCase);
                            foreach (string query in queries)
                            {
                                try
                                {
                                    repoDatabaseconfig.UpdateDatabase(query);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }

                    short conNo = Convert.ToInt16(fileInfo.Name.Split('-')[1].Split('.')[0]);
                    DateTime conDate = DateTime.Now;
                    // The number is recorded whether the script succeeded, failed in some batches
                    // or was empty, so that script is not tried again on later runs.
                    repoDatabaseconfig.SaveConfigurationUpdate(conNo, conDate);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void CopyEmpPicture()
        {
            try
            {
                string targetDCPath = ApplicationContext.AppConfiguration.ErpPhysicalPath;
                foreach (var branch in ApplicationContext.ConnectionManager.BranchLst)
                {
                    // ErpPhysicalPath is concatenated directly: /srv/erp with a branch folder Main
                    // becomes /srv/erp_DC/Main/EmployeesImage, so '_DC' attaches to the path's
                    // last segment.
                    string DirectoryPath = targetDCPath + "_DC/" + branch.DCenterFolderName + "/EmployeesImage";
                    //create folder if not exist
                    if (!Directory.Exists(DirectoryPath))
                    {
                        Directory.CreateDirectory(DirectoryPath);
                    }
                    string[] directories = Directory.GetDirectories(DirectoryPath);
                    foreach (string directory in directories)
                    {
                        // This per-folder try means a corrupt image or an IO error skips only that
                        // employee folder.
                        try
                        {
                            string folderName = new DirectoryInfo(directory).Name;
                            // Determine if the folder name is an id or a guid
                            int employeeId;
                            Guid employeeGuid;

                            int? empID = null;
                            Guid? empGuid = null;
                            // Folders whose names parse as neither an integer nor a GUID are
                            // skipped.
                            if (Int32.TryParse(folderName, out employeeId))
                            {
                                empID = employeeId;
                            }
                            else if (Guid.TryParse(folderName, out employeeGuid))
                            {
                                empGuid = employeeGuid;
                            }
                            else //if not found
                            {
                                continue;
                            }
                            string[] fileEntries = Directory.GetFiles(directory);
                            foreach (var file in fileEntries)
                            {
                                string newFilePath = directory + "/" + "1.png";
                                string fileName = Path.GetFileName(file);
                                // Matches 0.png in any letter case. The existence check also
                                // prevents a second resize once 1.png has been written during this
                                // loop.
                                if (fileName.ToLower() == "0.Png".ToLower() && !File.Exists(newFilePath))
                                {
                                    string name = Path.GetFileNameWithoutExtension(file);
                                    var folder = Path.GetDirectoryName(file);


                                    Image img = Image.FromFile(file);
                                    // The Bitmap constructor stretches the image to exactly 40 by
                                    // 55 pixels without keeping its aspect ratio.
                                    var resizedImg = ResizeImage(img, new Size(40, 55));
                                    resizedImg.Save(directory + "/1.png", ImageFormat.Png);
                                    resizedImg.Dispose();
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public static Image ResizeImage(Image imgToResize, Size size)
        {

            return new Bitmap(imgToResize, size);
        }
    }

    public class WeatherForecast
    {
        public DateTime Date { get; set; }

        public int TemperatureC { get; set; }

        /// <summary>
        /// 0.5556 approximates 5/9, and the int cast truncates: 20 °C gives 20 / 0.5556 ≈ 35.997,
        /// truncated to 35, so the result is 67 rather than 68.
        /// </summary>
        public int TemperatureF => 32 + (int) (TemperatureC / 0.5556);

        public string Summary { get; set; }
    }
}
