/*
 * Reads and changes the local IIS configuration through Microsoft.Web.Administration and checks
 * Windows credentials through AccountManagement, logging to a directory each caller passes in.
 * Every public method except GetUserInfo first ensures that directory exists, opens
 * CustomUtils_log.txt there for appending, and wraps its work in a try whose catch logs the
 * message and falls through to a default result. FindSite looks sites up by name ignoring case,
 * EnumBindings reads the port from a binding string, and FindElement finds configuration entries
 * by attribute values. Edits take effect only at CommitChanges, and each method opens its own
 * ServerManager, so nothing carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Web.Administration;
using System.Text.RegularExpressions;
using System.DirectoryServices.AccountManagement;
using System.IO;

namespace CalnoVik
{
    public class IIServerUtilities
    {
        /// <summary>
        /// Same log file name as CryptoServices uses, so both classes append to one file when given
        /// the same directory.
        /// </summary>
        private const string INSTALLERLOGFILE = "\\CustomUtils_log.txt";

        /// <summary>
        /// Valid the http port
        /// </summary>
        /// <param name="portString">string</param>
        /// <returns>bool</returns>
        public bool IsValidPort(string portString, string installLocaton)
        {
            // Created first because the StreamWriter below cannot open a file in a missing folder.
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    // This CleanupNulls passes null through; int.TryParse then leaves the port at
                    // 0, so a null or non-numeric port string makes the method return true.
                    portString = CleanupNulls(portString);
                    // Opens the local server's configuration; the using block disposes it even
                    // when the method returns from inside the loops.
                    using (ServerManager iis = ServerManager.OpenRemote("localhost"))
                    {
                        foreach (Site selectedSite in iis.Sites)
                        {
                            int iPort = 0;
                            foreach (Binding bind in selectedSite.Bindings)
                            {
                                // TryParse yields 0 on failure, and the iPort > 0 test then
                                // prevents a match, so zero, negative or unparsable ports never
                                // count as taken.
                                int.TryParse(portString, out iPort);

                                // Example: portString "8080" and a binding "*:8080:" give 8080 on
                                // both sides, so the method returns false, meaning some site
                                // already uses the port.
                                if (iPort > 0 && iPort == EnumBindings(bind.BindingInformation))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any error, such as failing to read the configuration, is logged and the
                    // method then returns true as if the port were free.
                    LogComment(sr, "Error : IsValidPort() " + e.Message);
                }
            }
            return true;           
        }

        /// <summary>
        /// Check if web application exists
        /// </summary>
        /// <param name="appName">string</param>
        /// <param name="siteName">string</param>
        /// <returns>bool</returns>
        public bool IsWebAppExists(string appName, string siteName, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    using (ServerManager iis = ServerManager.OpenRemote("localhost"))
                    {
                        // A null siteName throws NullReferenceException here, which is logged and
                        // leads to a false result.
                        LogComment(sr, "Info: The Site selected is " + siteName.ToLower());
                        var site = FindSite(iis, siteName);
                       
                        if (site != null)
                        {
                            foreach (Application selectedApp in site.Applications)
                            {
                                // Compares the first attribute's value with "/" plus appName, both
                                // lowercased: appName "Api" matches "/api" but not "/api/v2".
                                if (selectedApp.Attributes[0] != null && (selectedApp.Attributes[0].Value).ToString().ToLower() == "/" + appName.ToLower())
                                {
                                    LogComment(sr, "Info: Application Exists " + appName.ToLower());
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error: IsWebAppExists() " + e.Message);
                }
            }
            // Also reached when the site is missing, when no application matches, or after a
            // logged error.
            return false;
        }

        /// <summary>
        /// Log the comments
        /// </summary>
        /// <param name="sr">StreamWriter</param>
        /// <param name="comment">string</param>
        public void LogComment(StreamWriter sr, string comment)
        {
            // Public here, unlike the private copy in CryptoServices, so callers holding their own
            // StreamWriter can write in the same format.
            sr.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + comment);
        }

        /// <summary>
        /// Create new website
        /// </summary>
        /// <param name="port">integer</param>
        /// <param name="siteName">string</param>
        /// <param name="protocol">string</param>
        /// <param name="physicalPath">string</param>
        public void CreateSite(int port, string siteName, string protocol, string physicalPath, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    using (ServerManager serverManager = ServerManager.OpenRemote("localhost"))
                    {
                        // A null siteName, protocol or physicalPath stays null after CleanupNulls,
                        // so the next Trim throws and the exception is logged without any site
                        // being created.
                        string webSite = CleanupNulls(siteName).Trim();
                        protocol = CleanupNulls(protocol);
                        physicalPath = CleanupNulls(physicalPath);

                        // Delete webiste if found
                        var site = serverManager.Sites.FirstOrDefault(p => p.Name.ToLower().Trim() == webSite.Trim().ToLower());

                        // A site with the same name, ignoring case and surrounding spaces, is
                        // removed and committed before the new one is added, so the call replaces
                        // it along with its bindings and applications instead of failing on a
                        // duplicate name.
                        if (site != null)
                        {
                            LogComment(sr, "Site exists, Removing...");
                            serverManager.Sites.Remove(site);
                            serverManager.CommitChanges();
                        }

                        // Create webite
                        string bindingInfo = @"*:" + port.ToString() + ":";
                        
                        // The physical folder is created so the new site points at a directory
                        // that exists.
                        if (!System.IO.Directory.Exists(physicalPath.Trim()))
                        {
                            System.IO.Directory.CreateDirectory(physicalPath.Trim());
                        }

                        // Records the exact values handed to Sites.Add, so a failing add can be
                        // traced in the log.
                        LogComment(sr, "Info:siteName:" + webSite.Trim() +
                                               ",protocol:" + protocol.Trim() +
                                               ",bindingInfo:" + bindingInfo.Trim() +
                                               ",Path" + physicalPath.Trim());
                        
                        
                        // The binding "*:" + port + ":" means all IP addresses, the given port and
                        // no host name; port 8080 gives "*:8080:".
                        site = serverManager.Sites.Add(webSite.Trim(), protocol.Trim(), bindingInfo.Trim(), physicalPath.Trim());
                        LogComment(sr, "Info:Site Created successfully...");

                        //-- Authethentication
                        Configuration config = serverManager.GetApplicationHostConfiguration();
                        // Passing the site name as location path limits the setting to this site
                        // instead of changing the server-wide default.
                        ConfigurationSection anoymousAuthSection = config.GetSection("system.webServer/security/authentication/anonymousAuthentication", webSite);

                        if (anoymousAuthSection != null)
                        {
                            // One hard-coded site name gets anonymous authentication on and
                            // Windows authentication off; every other site gets the reverse.
                            if (webSite.ToLower().Trim().Equals("inforcollaborationintservice"))
                            {
                                anoymousAuthSection["enabled"] = true;
                            }
                            else
                            {
                                anoymousAuthSection["enabled"] = false;
                            }
                        }

                        ConfigurationSection myAuthSection = config.GetSection("system.webServer/security/authentication/windowsAuthentication", webSite);

                        if (myAuthSection != null)
                        {
                            if (webSite.ToLower().Trim().Equals("inforcollaborationintservice"))
                            {
                                myAuthSection["enabled"] = false;
                            }
                            else
                            {
                                myAuthSection["enabled"] = true;
                            } 
                        }

                        ConfigurationElementCollection providersCollection = myAuthSection.ChildElements[0].GetCollection();

                        // The providers list of the Windows authentication section is where
                        // FindElement looks for the Negotiate entry.
                        ConfigurationElementCollection providerCollection = myAuthSection.GetCollection("providers");
                        // Looks for an "add" element whose "value" attribute equals "Negotiate"
                        // ignoring case; removing it leaves the other providers in the list
                        // untouched.
                        ConfigurationElement addElm = FindElement(providerCollection, "add",
                            "value", "Negotiate");
                        if (addElm != null)
                        {
                            providerCollection.Remove(addElm);
                        }

                        // One commit saves the new site and the authentication changes together;
                        // until then they exist only in memory.
                        serverManager.CommitChanges();

                        // Start the web site
                        if (site != null)
                            site.Start();
                    }
                }
                catch (Exception e)
                {
                    // Both the message and the stack trace are logged, and no exception leaves the
                    // method, so callers learn of a failure only from the log.
                    LogComment(sr, "Error : CreateSite()" + e.Message);
                    LogComment(sr, "Error : CreateSite()" + e.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Remove application
        /// </summary>
        /// <param name="appPath">string</param>
        /// <param name="siteName">string</param>
        /// <returns>bool</returns>
        public bool RemoveApplication(string appPath, string siteName, string installLocaton)
        {
            // Becomes true only when an application was actually removed and committed.
            bool returnFlag = false;

            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    using (ServerManager serverManager = ServerManager.OpenRemote("localhost"))
                    {
                        var site = FindSite(serverManager, siteName);

                        // Deletion Code 
                        if (site != null)
                        {
                            // The applications are copied into a list first so that removing one
                            // does not change the collection being enumerated.
                            List<Application> toRemove = new List<Application>();
                            foreach (Application app in site.Applications)
                            {
                                toRemove.Add(app);
                            }

                            foreach (Application app in toRemove)
                            {
                                // Compared ignoring case with "/" plus appPath, so appPath "Api"
                                // removes the application at "/api"; only the first match is
                                // removed.
                                if (app.Path.ToLower() == "/" + appPath.ToLower())
                                {
                                    site.Applications.Remove(app);
                                    // Committed right after the removal; the break ends the loop,
                                    // so no second match is looked for.
                                    serverManager.CommitChanges();
                                    returnFlag = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error: RemoveApplication()" + e.Message);
                }
            }
            // False when the site is missing, no path matches, or an error was logged.
            return returnFlag;
        }

        /// <summary>
        /// Get site number
        /// </summary>
        /// <param name="siteName">string</param>
        /// <returns>long</returns>
        public long GetSiteNumber(string siteName, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    using (ServerManager serverManager = ServerManager.OpenRemote("localhost"))
                    {
                        var site = FindSite(serverManager, siteName);
                        if (site == null)
                        {
                            // 0 serves both for a missing site and, through the last return, for
                            // an error, so callers cannot tell the two apart.
                            return 0;
                        }

                        return site.Id;
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error: GetSiteNumber() " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// Get site port
        /// </summary>
        /// <param name="siteName">string</param>
        /// <returns>int</returns>
        public int GetSitePort(string siteName, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    using (ServerManager serverManager = ServerManager.OpenRemote("localhost"))
                    {
                        var site = FindSite(serverManager, siteName);
                        if (site != null)
                        {
                            // Only the first binding is read: a site whose first binding is
                            // "*:443:" returns 443 even if it has others.
                            return EnumBindings(site.Bindings[0].BindingInformation);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error: GetSitePort" + e.Message);
                }
            }
            // Reached when the site is missing or an error was logged.
            return 0;
        }

        /// <summary>
        /// Get website protocol
        /// </summary>
        /// <param name="siteName">string</param>
        /// <returns>string</returns>
        public string GetSiteProtocol(string siteName, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    using (ServerManager serverManager = ServerManager.OpenRemote("localhost"))
                    {
                        var site = FindSite(serverManager, siteName);
                        if (site != null)
                        {
                            Binding b = site.Bindings[0];
                            // Protocol of the first binding only, such as "https".
                            return b.Protocol;
                        }
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error: GetSiteProtocol" + e.Message);
                }
            }
            // "http" is returned for a missing site and after an error as well, so callers get a
            // value in every case.
            return "http";
        }

        /// <summary>
        /// Update Application Pool
        /// </summary>
        /// <param name="name">string</param>
        /// <param name="password">string</param>
        public void UpdateApplicationPool(string name, string password, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    // The same name serves as the pool name here and as the site name further
                    // down.
                    string poolName = CleanupNulls(name);

                    ServerManager serverManager = new ServerManager();
                    // Matches ignoring case and surrounding spaces, so an existing pool is updated
                    // rather than duplicated.
                    var pool = serverManager.ApplicationPools.FirstOrDefault(p => p.Name.ToLower().Trim() == poolName.Trim().ToLower());

                    if (pool == null)
                    {
                        // A missing pool is created under the cleaned name and then receives the
                        // same settings as an existing one.
                        pool = serverManager.ApplicationPools.Add(poolName);
                        LogComment(sr, "Applicaiton Pool Not found and created a new one");
                    }

                    // Applied whether the pool is new or old: integrated pipeline and runtime
                    // version "v4.0".
                    pool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                    pool.ManagedRuntimeVersion = "v4.0";
                    pool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;

                    // The identity is always the account running this code, not a parameter, so
                    // password must belong to that account.
                    pool.ProcessModel.UserName = @"" + Environment.UserDomainName + @"\" + Environment.UserName;
                    // Stored in the pool configuration; the catch below logs only the name, never
                    // the password.
                    pool.ProcessModel.Password = CleanupNulls(password);
                    pool.ProcessModel.LoadUserProfile = true;
                    
                    LogComment(sr, poolName + " - Applicaiton Pool Updated");

                    // The site is looked up by the pool's name, so only a site named like the pool
                    // is reassigned.
                    string webSite = CleanupNulls(name).Trim();
                    var site = serverManager.Sites.FirstOrDefault(p => p.Name.ToLower().Trim() == webSite.Trim().ToLower());

                    if (site != null)
                    {
                        // Only the site's first application is moved to the pool; any further
                        // applications keep their current pool.
                        site.Applications[0].ApplicationPoolName = poolName;
                        LogComment(sr, poolName + " - Applicaiton Pool Assigned Successfully"); 
                    }
                    
                    
                    // One commit saves both the pool settings and the assignment; if either step
                    // throws before this, nothing is saved.
                    serverManager.CommitChanges();  
                }
                catch (Exception e)
                {
                    LogComment(sr, string.Format("UpdateApplicationPool {0} failed. Reason: {1}",
                                                          name, e.Message));
                }
            }
        }

        /// <summary>
        /// Applies to an existing site the authentication changes CreateSite makes, except that
        /// sites other than the hard-coded name keep their current anonymous and Windows settings,
        /// while the Negotiate provider is removed for any site passed in.
        /// </summary>
        public void UpdateAuthAndProvider(string site, string installLocaton)
        {
            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    // Null characters are stripped so the name matches the location path used in
                    // the configuration.
                    site = CleanupNulls(site);

                    LogComment(sr, " - Started updating the site " + site);

                    ServerManager serverManager = new ServerManager();

                    //-- Authethentication
                    Configuration config = serverManager.GetApplicationHostConfiguration();
                    // The site name as location path limits the change to this site, as in
                    // CreateSite.
                    ConfigurationSection anoymousAuthSection = config.GetSection("system.webServer/security/authentication/anonymousAuthentication", site);

                    if (anoymousAuthSection != null)
                    {
                        // Only the hard-coded site name has its anonymous setting changed; for
                        // other sites this section is read but left as it is.
                        if (site.ToLower().Trim().Equals("inforcollaborationintservice"))
                        {
                            anoymousAuthSection["enabled"] = true;
                        }
                    }

                    ConfigurationSection myAuthSection = config.GetSection("system.webServer/security/authentication/windowsAuthentication", site);

                    if (myAuthSection != null)
                    {
                        if (site.ToLower().Trim().Equals("inforcollaborationintservice"))
                        {
                            myAuthSection["enabled"] = false;
                        }
                    }

                    ConfigurationElementCollection providersCollection = myAuthSection.ChildElements[0].GetCollection();

                    ConfigurationElementCollection providerCollection = myAuthSection.GetCollection("providers");
                    // Same lookup as in CreateSite: the "add" element whose value is "Negotiate",
                    // ignoring case.
                    ConfigurationElement addElm = FindElement(providerCollection, "add",
                        "value", "Negotiate");
                    if (addElm != null)
                    {
                        providerCollection.Remove(addElm);
                    }

                    // Nothing reaches the configuration file before this commit.
                    serverManager.CommitChanges();

                    LogComment(sr, site + " - Site Updated");
                }
                catch (Exception ex)
                {
                    LogComment(sr, string.Format("UpdateApplicationPool {0} failed. Reason: {1}",
                                                         site, ex.Message));
                }
            }
        }

        /// <summary>
        /// Find element in the configuration
        /// </summary>
        /// <param name="collection">ConfigurationElementCollection</param>
        /// <param name="elementTagName">string</param>
        /// <param name="keyValues">params string</param>
        /// <returns>ConfigurationElement</returns>
        private ConfigurationElement FindElement(ConfigurationElementCollection collection, string elementTagName,
                                           params string[] keyValues)
        {
            // keyValues holds name and value pairs, names at even positions and expected values at
            // odd ones, so its length must be even; ("value", "Negotiate") asks for
            // value="Negotiate".
            try
            {
                foreach (ConfigurationElement element in collection)
                {
                    // Tag names are compared ignoring case, so "ADD" matches "add".
                    if (String.Equals(element.ElementTagName, elementTagName,
                                      StringComparison.OrdinalIgnoreCase))
                    {
                        bool matches = true;

                        for (int i = 0; i < keyValues.Length; i += 2)
                        {
                            // A null attribute value is compared as null, which equals only a null
                            // expected value.
                            object o = element.GetAttributeValue(keyValues[i]);
                            string value = null;
                            if (o != null)
                            {
                                value = o.ToString();
                            }

                            // Values are compared ignoring case; the first mismatch rejects this
                            // element and moves on to the next one.
                            if (!String.Equals(value, keyValues[i + 1], StringComparison.OrdinalIgnoreCase))
                            {
                                matches = false;
                                break;
                            }
                        }
                        if (matches)
                        {
                            // The first element whose tag and every pair match is returned; with
                            // no pairs, any element with the right tag matches.
                            return element;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Null means no element matched, which callers test for before removing anything.
            return null;
        }
    
        /// <summary>
        /// Get current windows user
        /// </summary>
        /// <returns>string</returns>
        public string GetUserInfo()
        {
            // Gives "DOMAIN\name"; on a machine outside a domain the domain part is the computer
            // name.
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }

        /// <summary>
        /// Validate Windows User
        /// </summary>
        /// <param name="username">string</param>
        /// <param name="password">string</param>
        /// <returns>bool</returns>
        public bool ValidateWindowsUser(string username, string password, string installLocaton)
        {
            bool returnFlag = false;
            // Declared outside the try so the fallback in the catch can reuse the name parsed
            // inside it.
            string userName = string.Empty;

            if (!System.IO.Directory.Exists(installLocaton))
            {
                System.IO.Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter sr = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {
                try
                {
                    username = CleanupNulls(username);
                    password = CleanupNulls(password);
                    
                    // "DOMAIN\name" keeps only "name", and the domain used below is always
                    // Environment.UserDomainName, not the typed one; a name without a backslash is
                    // used as given.
                    string[] userArr = username.Split('\\');
                    if (userArr.Length > 1)
                    {
                        userName = userArr[1];
                    }
                    else
                    {
                        userName = username;
                    }

                    // The domain context is opened with the same credentials; only an exception
                    // leads to the machine fallback, while a plain false from ValidateCredentials
                    // is returned as is.
                    using (PrincipalContext pc = new PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, Environment.UserDomainName, userName, password
                    ))
                    {
                        returnFlag = pc.ValidateCredentials(userName, password);
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error : ValidateWindowsUser() - Trying to validate against the local computer " + e.Message);

                    try
                    {
                        // Retries against the local machine's accounts with the same name and
                        // password.
                        using (PrincipalContext pc = new PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Machine, Environment.UserDomainName, userName, password
                    ))
                        {
                            returnFlag = pc.ValidateCredentials(userName, password);
                        }
                    }
                    catch (Exception err)
                    {
                        LogComment(sr, "Error : ValidateWindowsUser() - Trying to validate against the local computer " + err.Message);
                    }
                }
            }
            // True only if one of the two checks returned true; every failure path leaves false.
            return returnFlag;
        }

        /// <summary>
        /// The site whose name equals siteName, null characters trimmed, ignoring case; null if none
        /// </summary>
        private Site FindSite(ServerManager serverManager, string siteName)
        {
            string name = CleanupNulls(siteName);
            // Unlike the lookup in CreateSite, names are not trimmed of spaces; a null siteName
            // makes ToLower throw inside the lambda, which the calling method logs.
            return serverManager.Sites.FirstOrDefault(p => p.Name.ToLower() == name.ToLower());
        }

        /// <summary>
        /// Cleanup string if null is passed
        /// </summary>
        /// <param name="sourceString">string</param>
        /// <returns>Cleanup null string</returns>
        private string CleanupNulls(string sourceString)
        {
            // Returns null unchanged, so callers see the null only when they next use the string.
            if (sourceString == null)
                return sourceString;
            else
                return sourceString.Trim("\0".ToCharArray());
        }

        /// <summary>
        /// Helper function to split the bind info
        /// </summary>
        /// <param name="bindingInfo">string</param>
        /// <returns>int</returns>
        private int EnumBindings(string bindingInfo)
        {
            string portString = string.Empty;
            int port = 0;

            try
            {
                // Matches three colon-separated fields with the last one free to contain colons:
                // "*:8080:" gives "*", "8080" and an empty host name.
                Regex rgx = new Regex(@"([^:]*):([^:]*):(.*)");
                Match m = rgx.Match(bindingInfo);

                // A string with fewer than two colons does not match, and the method returns 0.
                if (m.Success)
                {
                    var bindingInfoArray = m.Value.Split(':');
                    // The second field is the port; a non-numeric one leaves port at 0 after
                    // TryParse.
                    portString = bindingInfoArray[1];

                    int.TryParse(portString, out port);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return port;
        }
    }
}
