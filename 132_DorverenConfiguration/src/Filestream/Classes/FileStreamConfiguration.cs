/*
 * Sets up SQL Server Remote Blob Storage with the FILESTREAM provider for one SharePoint site
 * collection's content database, then registers a scheduled maintainer task for it. The
 * constructor finds the content database name and server from the site collection GUID and then
 * runs the whole sequence at once. The sequence runs four embedded SQL scripts over one trusted
 * connection, installs RBS through msiexec, enables RBS in SharePoint, and finally edits the
 * maintainer config and creates the task. The database name, instance and blob path set up front
 * are shared state read by every later step. Each step logs its failures through Utilities.Logger
 * and rethrows them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.Configuration.Filestream.Classes
{
    public class FileStreamConfiguration
    {
        /// <summary>
        /// Names only the server and gives no Initial Catalog, so the target database reaches SQL
        /// only through the formatted script text.
        /// </summary>
        public const string connPattern = @"Data Source={0};Trusted_Connection=yes;connection timeout=30";
        public const string scriptPattern = @"Dorveren.Configuration.Filestream.SqlScripts.Script{0}.sql";
        /// <summary>
        /// Used on the first install. {0} is the database name inside the msiexec log file name,
        /// {1} is DBNAME and {2} is DBINSTANCE.
        /// </summary>
        public const string rbsCmd1 = @"/c msiexec /qn /lvx* rbs_install_log_{0}.txt /i RBS_x64.msi TRUSTSERVERCERTIFICATE=true FILEGROUP=PRIMARY DBNAME=""{1}"" DBINSTANCE=""{2}"" FILESTREAMFILEGROUP=RBSFilestreamProvider FILESTREAMSTORENAME=FilestreamProvider_1";
        /// <summary>
        /// Used when RBS is already registered on the machine. It enables RBS and the FILESTREAM
        /// provider for the given database with the same three placeholders.
        /// </summary>
        public const string rbsCmd2 = @"/c msiexec /qn /lvx* rbs_install_log_{0}.txt /i RBS_x64.msi REMOTEBLOBENABLE=1 FILESTREAMPROVIDERENABLE=1 DBNAME=""{1}"" DBINSTANCE=""{2}"" ADDLOCAL=""EnableRBS,FilestreamRunScript""";
        /// <summary>
        /// The maintainer's config file. It is renamed to web.config while aspnet_regiis works on
        /// it and renamed back afterwards.
        /// </summary>
        public const string config = "Microsoft.Data.SqlRemoteBlobs.Maintainer.exe.config";
        public const string aspnet = "\\Microsoft.NET\\Framework64\\v2.0.50727\\";

        /// <summary>
        /// Folder of the RBS Maintainer under Program Files. Every config edit and backup happens
        /// inside it.
        /// </summary>
        public string maintPath = String.Empty;
        public String statusMessage = String.Empty;
        /// <summary>
        /// Both database fields are filled by GetDBDetails and read by the scripts, the msiexec
        /// command, the connection-string entry and the task name.
        /// </summary>
        public String fsDatabaseContentDBName = String.Empty;
        public String fsDatabaseInstanceName = String.Empty;
        public Dorveren.Configuration.classes.DorverenWebApplicationItem fsDorverenWebApplicationItem = null;
        public Dorveren.Configuration.classes.DorverenSiteCollectionItem fsDorverenSiteCollectionItem = null;
        /// <summary>
        /// Blob root with the site collection GUID appended. For example, "D:\Blobs" becomes
        /// "D:\Blobs\" followed by the GUID.
        /// </summary>
        public String fsBlobStoragePath = String.Empty;

        /// <summary>
        /// All the work happens inside the constructor, so constructing the object performs the
        /// full configuration. Any failure surfaces as an exception from new.
        /// </summary>
        public FileStreamConfiguration(Dorveren.Configuration.classes.DorverenWebApplicationItem webItem, Dorveren.Configuration.classes.DorverenSiteCollectionItem siteCollectionItem, String blobPath)
        {
            maintPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) +
                         @"\Microsoft SQL Remote Blob Storage 10.50\Maintainer";

            fsDorverenWebApplicationItem = webItem;
            fsDorverenSiteCollectionItem = siteCollectionItem;
            fsBlobStoragePath = blobPath + "\\" + fsDorverenSiteCollectionItem.SiteCollectionGuid;
            // Must run before ProcessFileStreamConfiguration, because every later step formats its
            // commands from the database name and instance read here.
            GetDBDetails();
            ProcessFileStreamConfiguration();
        }

        public void GetDBDetails()
        {
            // Opens the site by its GUID only to read which content database holds it and which
            // SQL server hosts that database.
            SPSite siteCollection = new SPSite(fsDorverenSiteCollectionItem.SiteCollectionGuid);
            SPContentDatabase contentDB = siteCollection.ContentDatabase;

            fsDatabaseContentDBName = contentDB.DisplayName;
            fsDatabaseInstanceName = contentDB.Server;
        }

        public void ProcessFileStreamConfiguration()
        {
            int result;
            bool fileStreamResult;
            bool fResult = false;
            SqlConnection conn = null;
            // Task name made of a fixed prefix plus the content database name. Each content
            // database therefore gets its own scheduled task, and CheckTaskExists and
            // CreateScheduler use the same name.
            string schName = String.Format("DorverenContentAssistantRBSMaintainer_{0}", fsDatabaseContentDBName);

            try
            {
                Utilities.Logger("", "*** Beginning FileStream enabling at " + DateTime.Now.ToLongTimeString() + " ***", "");

                // Connect to the database
                Utilities.Logger("Connecting to database '" + fsDatabaseInstanceName, "", "");
                // One connection is opened here and shared by all four scripts, which run in order
                // 1 to 4.
                conn = GetDBConnection();
                conn.Open();
                Utilities.Logger("Connected to database '" + fsDatabaseInstanceName, "", "");

                // Executescript 1
                Utilities.Logger("Before executing the 1st SQL Scrript", "", "");
                // Each ExecScript returns the affected-row count plus one. ExecuteNonQuery gives
                // -1 when no row count is reported, so a successful run yields 0 or more, and
                // errors arrive as exceptions instead.
                result = ExecScript1(conn);
                if (result == -1)
                {
                    return;
                }
                Utilities.Logger("After executing the 1st SQL Scrript", "", "");

                // ExecuteScript 2
                Utilities.Logger("Before executing the 2nd SQL Scrript", "", "");
                result = ExecScript2(conn);
                if (result == -1)
                {
                    return;
                }
                Utilities.Logger("After executing the 2nd SQL Scrript", "", "");

                // ExecuteScript 3
                Utilities.Logger("Before executing the 3rd SQL Scrript", "", "");
                result = ExecScript3(conn);
                if (result == -1)
                {
                    return;
                }
                Utilities.Logger("After executing the 3rd SQL Scrript", "", "");

                // ExecuteScript 4
                Utilities.Logger("Before executing the 4th SQL Scrript", "", "");
                result = ExecScript4(conn);
                if (result == -1)
                {
                    return;
                }
                Utilities.Logger("After executing the 4th SQL Scrript", "", "");

                // Execute RBS
                Utilities.Logger("Before executing the RBS Script", "", "");
                // RBS is installed only after all four scripts have succeeded. The SharePoint step
                // below then depends on RBS being present.
                fileStreamResult = ExecRBS();
                if (!fileStreamResult)
                {
                    return;
                }
                Utilities.Logger("After executing the RBS Script", "", "");


                // Execute PowerShell
                Utilities.Logger("Before Executing PowerShell scripts.", "", "");
                // Enables RBS through the SharePoint object model and makes the first registered
                // provider active.
                fileStreamResult = ExecPowerShell();
                if (!fileStreamResult)
                {
                    return;
                }
                Utilities.Logger("After Executing PowerShell scripts.", "", "");

                //Cheks if the RBS maintainer task exists
                if (CheckTaskExists(schName))
                {
                    Utilities.Logger("Verified that RBS maintainer scheduler '" + schName + "' already exists.", "", "");
                    // Pauses 500 ms when the task already exists. The config is left untouched in
                    // that case.
                    System.Threading.Thread.Sleep(500);

                }
                else
                {
                    //Update the config file
                    Utilities.Logger("Updating RBS config.", "", "");
                    // Runs only when no task exists. UpdateConfigFile always appends a new
                    // connection-string entry, so repeating it on a rerun would add the same name
                    // twice.
                    UpdateConfig();
                    Utilities.Logger("Creating RBS maintainer scheduler '" + schName + "'.", "", "");
                    CreateScheduler(schName);
                }

                //Update the process flag
                fResult = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For example, a database named WSS_Content gives RBSMaintainerConnection_WSS_Content. The
        /// config entry and the task template both use this name, so they must agree.
        /// </summary>
        private String GetConnectionStringName()
        {
            return "RBSMaintainerConnection_" + fsDatabaseContentDBName;
        }

        /// <summary>
        /// Fills the embedded task XML template and writes it to the current working directory.
        /// CreateTask then registers that file under schName.
        /// </summary>
        public void CreateScheduler(String schName)
        {
            String user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            String connName = "";
            connName = GetConnectionStringName();

            //Create the task and get the name
            DateTime dtTime = DateTime.Now;
            // Round-trip style timestamp with seven fractional-second digits. The date-only form
            // below uses the same moment.
            String currentTime = @dtTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffff");
            String currentDate = @dtTime.ToString("yyyy'-'MM'-'dd");

            //get embedded resource's stream
            string resourceName = @"Dorveren.Configuration.Filestream.XML.DorverenRBSMaintainer.xml";
            // GetManifestResourceStream returns null when the resource name does not match, and
            // the StreamReader constructor then throws.
            Stream resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            StreamReader reader = new StreamReader(resource);
            // String.Format fills the template in this order: {0} time, {1} user, {2} database
            // name, {3} date, {4} user again, {5} connection-string name. Any literal brace in the
            // template would have to be doubled.
            String content = reader.ReadToEnd();

            //replace the parameters in the file
            String toWrite = String.Format(content, currentTime, user, fsDatabaseContentDBName, currentDate, user, connName);

            //Create a new file
            StreamWriter otw = System.IO.File.CreateText("DorverenRBSMaintainer.xml");
            otw.Write(toWrite);
            otw.Flush();
            otw.Close();

            // CreateTask reads the file by the same relative name, so the working directory must
            // not change between the write and this call.
            CreateTask(schName);
        }

        /// <summary>
        /// Order matters: back up and rename, decrypt, edit, re-encrypt, then rename back. If any
        /// step throws, the file stays named web.config and the timestamped backup remains.
        /// </summary>
        private bool UpdateConfig()
        {
            string p = String.Empty;
            bool fileStreamResult = false;

            try
            {
                PrepareConfig();
                DecryptConfig();
                UpdateConfigFile();
                EncryptConfig();
                
                //Save the file back to config
                string corrConfig = maintPath + "\\" + config;
                // Restores the original name, which the rename in PrepareConfig took away.
                File.Move(maintPath + "\\" + "web.config", corrConfig);
                fileStreamResult = true;
            }
            catch (Exception ex)
            {
                Utilities.Logger("UpdateConfig", ex.Message, ex.StackTrace);
                throw ex;
            }
            return fileStreamResult;
        }

        /// <summary>
        /// The backup suffix is the current time to the second. Two runs within the same second
        /// would make File.Copy throw because the target already exists.
        /// </summary>
        private void PrepareConfig()
        {
            String fpath = maintPath + "\\" + config;
            String bkpPath = maintPath + "\\" + config + ".bkup_" + DateTime.Now.ToString("yyyy'-'MM'-'dd'T'HHmmss");

            //First, Copy the file to a Back Up version
            File.Copy(fpath, bkpPath);

            //Now, move the file to web.config file
            File.Move(fpath, maintPath + "\\" + @"web.config");
        }

        /// <summary>
        /// Decrypts the connectionStrings section so UpdateConfigFile can read and edit it as plain
        /// XML.
        /// </summary>
        private void DecryptConfig()
        {
            String windir = Environment.GetEnvironmentVariable("windir");
            Process aspnet_regiis = new Process();

            aspnet_regiis.StartInfo.UseShellExecute = false;
            aspnet_regiis.StartInfo.FileName = windir + aspnet + @"aspnet_regiis.exe";
            aspnet_regiis.StartInfo.RedirectStandardError = true;
            aspnet_regiis.StartInfo.RedirectStandardOutput = true;
            aspnet_regiis.StartInfo.CreateNoWindow = true;
            aspnet_regiis.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            aspnet_regiis.StartInfo.Arguments = "-pdf connectionStrings \"" + maintPath + "\"";
            aspnet_regiis.Start();
            // Waits at most five seconds. Any text on standard error is treated as failure, logged
            // and thrown.
            aspnet_regiis.WaitForExit(5000);
            string error = aspnet_regiis.StandardError.ReadToEnd();
            aspnet_regiis.Close();

            if (error != String.Empty)
            {
                Utilities.Logger("DecryptConfig", error, "");
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Appends one add element with name, connectionString and providerName to the first
        /// connectionStrings element. It then rewrites the whole file with indentation in ASCII
        /// encoding.
        /// </summary>
        private void UpdateConfigFile()
        {
            //Perform the Update
            //Open an XML Document and update it.
            string fileString = File.ReadAllText(maintPath + "\\web.config");
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(fileString);

            // Find our section
            XmlNodeList nodes = xDoc.GetElementsByTagName("connectionStrings");
            // If the file has no connectionStrings element, node is null and AppendChild below
            // throws.
            XmlNode node = nodes.Item(0);

            //Create a new node
            XmlNode newNode = xDoc.CreateNode(XmlNodeType.Element, "add", "");
            XmlAttribute nameNode = xDoc.CreateAttribute("name");
            nameNode.Value = GetConnectionStringName();
            newNode.Attributes.Append(nameNode);

            //Create a new RBS Node
            nameNode = xDoc.CreateAttribute("connectionString");
            // Plain quote characters are put in, and the XML writer escapes them when it writes
            // the attribute.
            nameNode.Value = "Data Source=" + fsDatabaseInstanceName
                            + ";Initial Catalog=" + fsDatabaseContentDBName
                            + ";Integrated Security=True;Application Name=\"Remote Blob Storage Maintainer for "
                            + fsDatabaseContentDBName + "\"";
            newNode.Attributes.Append(nameNode);

            nameNode = xDoc.CreateAttribute("providerName");
            nameNode.Value = "System.Data.SqlClient";
            newNode.Attributes.Append(nameNode);

            node.AppendChild(newNode);

            XmlTextWriter tWriter = new XmlTextWriter(maintPath + "\\web.config", Encoding.ASCII);
            tWriter.Formatting = Formatting.Indented;
            xDoc.WriteTo(tWriter);
            tWriter.Flush();
            tWriter.Close();
        }

        /// <summary>
        /// Re-encrypts connectionStrings with the DPAPI-based DataProtectionConfigurationProvider,
        /// including the entry just added. Any standard error text makes it throw.
        /// </summary>
        private void EncryptConfig()
        {
            String windir = Environment.GetEnvironmentVariable("windir");
            Process aspnet_regiis = new Process();

            aspnet_regiis.StartInfo.UseShellExecute = false;
            aspnet_regiis.StartInfo.FileName = windir + aspnet + @"aspnet_regiis.exe";
            aspnet_regiis.StartInfo.RedirectStandardError = true;
            aspnet_regiis.StartInfo.RedirectStandardOutput = true;
            aspnet_regiis.StartInfo.CreateNoWindow = true;
            aspnet_regiis.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            aspnet_regiis.StartInfo.Arguments = "-prov DataProtectionConfigurationProvider -pef connectionStrings \"" + maintPath + "\"";
            aspnet_regiis.Start();
            aspnet_regiis.WaitForExit(5000);
            string error = aspnet_regiis.StandardError.ReadToEnd();
            aspnet_regiis.Close();

            if (error != String.Empty)
            {
                Utilities.Logger(error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Asks schtasks about the named task. Any text on standard error is read as the task not
        /// existing, and empty error output as the task existing.
        /// </summary>
        private bool CheckTaskExists(String schName)
        {
            Process sch = new Process();
            sch.StartInfo.UseShellExecute = false;
            sch.StartInfo.FileName = "SCHTASKS.exe";
            sch.StartInfo.RedirectStandardError = true;
            sch.StartInfo.RedirectStandardOutput = true;
            sch.StartInfo.CreateNoWindow = true;
            sch.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Quotes are stripped from the name so it cannot end the quoted /TN value early.
            sch.StartInfo.Arguments = @"/Query /TN """ + schName.Replace("\"", "") + @"""";
            sch.Start();
            string error = sch.StandardError.ReadToEnd();
            sch.Close();

            return (String.IsNullOrEmpty(error));
        }

        /// <summary>
        /// Registers the task from the XML written by CreateScheduler. Any standard error output is
        /// logged and thrown.
        /// </summary>
        private void CreateTask(String schName)
        {
            Process sch = new Process();
            sch.StartInfo.UseShellExecute = false;
            sch.StartInfo.FileName = "SCHTASKS.exe";
            sch.StartInfo.RedirectStandardError = true;
            sch.StartInfo.RedirectStandardOutput = true;
            sch.StartInfo.CreateNoWindow = true;
            sch.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            sch.StartInfo.Arguments = @"/Create /TN """ + schName.Replace("\"", "") + @""" /XML DorverenRBSMaintainer.xml";
            sch.Start();
            string error = sch.StandardError.ReadToEnd();
            sch.Close();

            if (error != String.Empty)
            {
                Utilities.Logger(error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Returns true only when RBS is installed for the database and at least one provider is
        /// registered. Either missing condition throws instead.
        /// </summary>
        private bool ExecPowerShell()
        {
            bool fileStreamResult = false;
            try
            {
                Dorveren.Configuration.classes.DorverenSiteCollectionItem infItem = fsDorverenSiteCollectionItem;
                SPSite site = new SPSite(infItem.SiteCollectionGuid);
                SPContentDatabase conDB = site.ContentDatabase;
                SPRemoteBlobStorageSettings rbss = conDB.RemoteBlobStorageSettings;

                fileStreamResult = rbss.Installed();
                if (!fileStreamResult)
                {
                    Utilities.Logger("PSError - rbss.Installed() failed");
                    String sError = "PSError - rbss.Installed() failed";
                    throw new Exception(sError);
                }

                // Enable must come before the provider list is read and a provider is chosen.
                rbss.Enable();
                IList<String> providerNames = rbss.GetProviderNames();

                if (providerNames.Count == 0)
                {
                    String sError = "PSError - rbs provider name(s) list is empty.";
                    throw new Exception(sError);
                }

                // Picks the first provider in the list as the active one.
                rbss.SetActiveProviderName(rbss.GetProviderNames()[0]);
                // A threshold of 0 means blobs of every size qualify for the RBS store.
                rbss.MinimumBlobStorageSize = 0;
                return fileStreamResult;
            }
            catch (Exception ex)
            {
                Utilities.Logger("ExecPowerShell", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Chooses the full install or the enable-only command depending on whether RBS is already
        /// registered on this machine.
        /// </summary>
        private bool ExecRBS()
        {
            String databaseName = String.Empty;
            String databaseInstance = String.Empty;

            databaseName = fsDatabaseContentDBName;
            databaseInstance = fsDatabaseInstanceName;

            bool success = false;

            try
            {
                String args = "";
                // A missing Remote Blob Storage registry key means RBS has never been installed
                // here, so the full install command is used.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Remote Blob Storage");

                // Quotes would end the quoted values on the shell command line
                if (databaseName != null)
                {
                    databaseName = databaseName.Replace("\"", "");
                }
                if (databaseInstance != null)
                {
                    databaseInstance = databaseInstance.Replace("\"", "");
                }

                if (key == null)
                {
                    // First timer, install entirely
                    args = String.Format(rbsCmd1, databaseName, databaseName, databaseInstance);
                }
                else
                {
                    // Upgrading - no database stuff
                    args = String.Format(rbsCmd2, databaseName, databaseName, databaseInstance);
                }

                // The command runs through cmd /c. ReadToEnd then blocks until the process closes
                // its output, and the output is logged whatever the exit code.
                ProcessStartInfo psi = new ProcessStartInfo("cmd", args);
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;

                Process rbsProc = new Process();
                rbsProc.StartInfo = psi;
                rbsProc.Start();

                // Success is set once output has been read, without checking the installer's exit
                // code or log.
                String sOut = rbsProc.StandardOutput.ReadToEnd();

                Utilities.Logger(sOut);

                success = true;
            }
            catch (Exception ex)
            {
                Utilities.Logger("ExecRBS", ex.Message, ex.StackTrace);
                throw ex;
            }
            return success;
        }

        /// <summary>
        /// Only builds the connection. ProcessFileStreamConfiguration opens it.
        /// </summary>
        private SqlConnection GetDBConnection()
        {
            String connString = String.Format(connPattern, fsDatabaseInstanceName);

            SqlConnection conn = null;

            try
            {
                conn = new SqlConnection(connString);
            }
            catch (Exception ex)
            {
                Utilities.Logger("GetDBConnection", ex.Message, ex.StackTrace);
                throw ex;
            }
            return conn;
        }

        /// <summary>
        /// Script 1 runs as stored, with no placeholders filled.
        /// </summary>
        private int ExecScript1(SqlConnection conn)
        {
            int count = -1;
            try
            {
                String q1 = GetScript(1);

                SqlCommand cmd1 = new SqlCommand(q1, conn);
                count = cmd1.ExecuteNonQuery();
                count++;
            }
            catch (Exception ex)
            {
                Utilities.Logger("ExecScript1", ex.Message, ex.StackTrace);
                throw ex;
            }
            return count;
        }

        private int ExecScript2(SqlConnection conn)
        {
            int count = -1;
            try
            {
                String q1 = GetScript(2);
                // Script 2 takes the content database name as {0}.
                String q2 = String.Format(q1, fsDatabaseContentDBName);

                SqlCommand cmd2 = new SqlCommand(q2, conn);
                count = cmd2.ExecuteNonQuery();
                count++;
            }
            catch (Exception ex)
            {
                Utilities.Logger("ExecScript2", ex.Message, ex.StackTrace);
                throw ex;
            }
            return count;
        }

        private int ExecScript3(SqlConnection conn)
        {
            int count = -1;
            try
            {
                String q1 = GetScript(3);
                // Script 3 takes the content database name as both {0} and {1}.
                String q2 = String.Format(q1, fsDatabaseContentDBName, fsDatabaseContentDBName);

                SqlCommand cmd3 = new SqlCommand(q2, conn);
                count = cmd3.ExecuteNonQuery();
                count++;
            }
            catch (Exception ex)
            {
                Utilities.Logger("ExecScript3", ex.Message, ex.StackTrace);
                throw ex;
            }
            return count;
        }

        private int ExecScript4(SqlConnection conn)
        {
            int count = -1;
            try
            {
                String q1 = GetScript(4);
                // Script 4 takes the content database name as {0} and {1}, and the per-site blob
                // path as {2}.
                String q2 = String.Format(q1, fsDatabaseContentDBName, fsDatabaseContentDBName, fsBlobStoragePath);

                SqlCommand cmd4 = new SqlCommand(q2, conn);
                count = cmd4.ExecuteNonQuery();
                count++;
            }
            catch (Exception ex)
            {
                Utilities.Logger("ExecScript4", ex.Message, ex.StackTrace);
                throw ex;
            }
            return count;
        }

        /// <summary>
        /// Reads embedded SQL by number. For example, 3 resolves to the resource whose name ends in
        /// Script3.sql.
        /// </summary>
        private string GetScript(int num)
        {
            String resourceName = String.Format(scriptPattern, num);
            Stream resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            StreamReader reader = new StreamReader(resource);
            String fileContents = reader.ReadToEnd();

            return fileContents;
        }
    }

}
