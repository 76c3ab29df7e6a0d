/*
 * Command-line entry point that takes a mode, a database name and a server, plus two more
 * arguments for every mode except test. It returns exit code 0 when the chosen step succeeded and
 * 1 otherwise. Each mode chains DBUtils calls and runs the next call only if the previous one
 * returned true. Missing arguments and unknown modes both end with exit code 1, the former through
 * the catch and its message box.
 */
using System;
using System.Windows.Forms;
using Dorveren.Compress.Utility;
using System.IO;
using System.Reflection;

namespace Dorveren.DBConfig.Utility
{
    class Program
    {
        static int Main(string[] args)
        {
            bool returnValue = false;
            try
            {
                string mode = args[0];                
                string databaseName = args[1];
                string sqlServer = args[2];
                string fileName;
                string tempLocation;
                string extractLocation;
                DBUtils dbUtils = new DBUtils();

                if (mode == "test")
                {
                    // test creates the named database if it is absent and then drops it, which
                    // checks that the server accepts both operations under the current Windows
                    // account.
                    returnValue = dbUtils.CreateDatabase(databaseName, sqlServer);

                    if (returnValue)
                    {
                        returnValue = dbUtils.DeleteDatabase(databaseName, sqlServer);
                    }   
                }              
                else if (mode == "create")
                {
                    // create expects the second database name in args[3] and, in args[4], a temp
                    // folder holding dbscripts.zip, which is extracted into that folder's
                    // SocialScripts subfolder.
                    string socialdatabaseName = args[3];
                    tempLocation = args[4];
                    fileName = string.Empty;
                    fileName = Path.Combine(tempLocation, "dbscripts.zip");
                    extractLocation = Path.Combine(tempLocation, "SocialScripts");
                    bool failureInDbUpgarde = false;

                    returnValue = dbUtils.CreateDatabase(databaseName, sqlServer);

                    if (returnValue)
                    {
                        returnValue = dbUtils.CreateDatabase(socialdatabaseName, sqlServer);
                    }
                    if (returnValue)
                    {
                        returnValue = CompressUtility.ExtractFiles(fileName, extractLocation);
                    }

                    if (returnValue)
                    {
                        // The three passes run in this order: socialdb scripts on the first
                        // database, tenantdb scripts on the second, then socialdb scripts applied
                        // to the other tenants listed in the second database's TenantInfo.
                        returnValue = dbUtils.RunScripts(databaseName, sqlServer, extractLocation, true, false, out failureInDbUpgarde);                        
                    }
                    
                    if (returnValue)
                    {
                        returnValue = dbUtils.RunScripts(socialdatabaseName, sqlServer, extractLocation, false, false, out failureInDbUpgarde);
                    }

                    if (returnValue)
                    {
                        returnValue = dbUtils.RunScripts(socialdatabaseName, sqlServer, extractLocation, true, true, out failureInDbUpgarde);

                        // Only the last pass can set this flag. Tenant failures are reported to
                        // the user but leave returnValue true, so the exit code is still 0.
                        if (failureInDbUpgarde)
                        {
                            MessageBox.Show("There are some failures in tenant database upgrade. Please check the EventLog for more information.", "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }                   
                }            
                else if (mode == "insert")
                {
                    string tenantId = args[3];
                    string installLoc = args[4];
                    // insert passes args[3] as the database name stored in the default tenant row
                    // and args[4] as the data folder written into that row.
                    returnValue = dbUtils.InsertToTenantConfig(databaseName, sqlServer, tenantId, installLoc);
                }
                else if (mode == "useradd")
                {
                    string username = args[3];
                    tempLocation = args[4];
                    extractLocation = Path.Combine(tempLocation, "SocialScripts");
                    // useradd reads InsertNewUserGroup.sql from the SocialScripts folder that
                    // create mode extracts into the same temp folder, so that folder must still
                    // exist.
                    returnValue = dbUtils.InsertUser(databaseName, sqlServer, username, extractLocation);
                    if (returnValue)
                    {
                        string socialPath = dbUtils.ReadRegistry("SocialUserData");

                        // Insert a Picture for Communnity News
                        string connString = "Initial Catalog=" + databaseName + ";Data Source=" + sqlServer + ";Integrated Security=SSPI;";
                        SQLCommand sqlCmd = new SQLCommand(connString);

                        string groupId = "SELECT GroupId from GroupDef Where GroupName = 'Community News'";

                        // ExecuteScalar returns null when no group row exists, and then no images
                        // are written. Otherwise, the photo folder path is built from the
                        // SocialUserData registry value and the group ID.
                        object communityGroupId = sqlCmd.ExecuteScalar(groupId);
                        if (communityGroupId != null)
                        {
                            string cg = communityGroupId.ToString();

                            string sitePropertyPath = socialPath + @"\Group\profile\" + cg + @"\photo";
                            if (!Directory.Exists(sitePropertyPath))
                            {
                                Directory.CreateDirectory(sitePropertyPath);
                            }
                            // Manifest resource names are the default namespace plus the embedded
                            // file's folder path and file name, joined by dots.
                            SaveFile(sitePropertyPath, "community_news.jpg", "Dorveren.DBConfig.Utility.GroupImgs.community_news.jpg");
                            SaveFile(sitePropertyPath, "thumbnail_community_news.jpg", "Dorveren.DBConfig.Utility.GroupImgs.thumbnail_community_news.jpg");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return returnValue ? 0 : 1;
        }

        /// <summary>
        /// Copies the named embedded resource, byte for byte, into folderPath\file.
        /// </summary>
        private static void SaveFile(string folderPath, string file, string resourceName)
        {   
            
            var _assembly = Assembly.GetExecutingAssembly();
            var resourceNames = _assembly.GetManifestResourceNames();
            
            var stream = _assembly.GetManifestResourceStream(resourceName);
            using (FileStream fs = new FileStream(folderPath + @"\" + file, FileMode.OpenOrCreate))
            {
                byte[] b = new byte[stream.Length];
                stream.Read(b, 0, b.Length);
                fs.Write(b, 0, b.Length);
            }
        }
    }
}
