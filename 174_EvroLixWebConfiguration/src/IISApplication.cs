using System;

using System.DirectoryServices;
using System.Text.RegularExpressions;
using System.IO;

using EltaNor.WindowsSecurity;

namespace EvroLix.WebConfiguration
{
    /// <summary>
    /// Both constructors are protected, so only derived types can create instances. The
    /// parameterless constructor leaves the entry null, so any member that reads
    /// m_refDirectoryEntry throws NullReferenceException unless a derived type overrides it.
    /// </summary>
    public class IISApplication
    {  
        #region SQL

        #endregion
        #region Constants
        //-------------------------------------------------------------------------------------------
        protected const string Const_ServerComment = "ServerComment";
        protected const string Const_DefaultPage = "default.aspx";
        /// <summary>
        /// Bit 30 of DirBrowseFlags, tested by IsDefaultContentPageEnabled.
        /// </summary>
        protected const int Const_BitMask_EnableDefaultContentPage = 0x40000000;
        /// <summary>
        /// Declared long because 0x80000000 (2147483648) does not fit a positive int.
        /// DirBrowseFlags is read as Int64 for this bit, so the AND gives a positive number when
        /// the bit is set.
        /// </summary>
        protected const long Const_BitMask_EnableDirectoryBrowse = 0x80000000;

        /// <summary>
        /// Schema class and property names for ISAPI filter entries. They are public so callers can
        /// use them with the two path templates below.
        /// </summary>
        public const string SCHEMA_IIsFilter = "IIsFilter";
        public const string PROPERTY_FilterLoadOrder = "FilterLoadOrder";
        public const string PROPERTY_FilterPath = "FilterPath";
        public const string PROPERTY_FilterDescription = "FilterDescription";
        /// <summary>
        /// Placeholders: {0} is the host and {1} the site id; the single-filter template adds the
        /// filter name as {2}.
        /// </summary>
        public const string FiltersEntryTemplate = @"IIS://{0}/W3SVC/{1}/Filters";
        public const string FilterEntryTemplate = @"IIS://{0}/W3SVC/{1}/Filters/{2}";

        //-------------------------------------------------------------------------------------------


        #endregion
        #region Variables
        //-------------------------------------------------------------------------------------------
        protected DirectoryEntry m_refDirectoryEntry = null;
        protected string m_strWebSiteID;
        /// <summary>
        /// Display name: the site's ServerComment (or the site id) for a root, otherwise the
        /// entry's own name.
        /// </summary>
        protected string m_strName;

        /// <summary>
        /// File extensions that must each have an aspnet_isapi.dll entry in ScriptMaps for
        /// IsAspNetApplicationExtensionInstalled to return true.
        /// </summary>
        protected string[] m_aryAspNetMappings = { "asmx", "aspx" };

        //-------------------------------------------------------------------------------------------
        #endregion
        #region Constructors
        //-------------------------------------------------------------------------------------------
        protected IISApplication(DirectoryEntry directoryEntry)
        {
            m_refDirectoryEntry = directoryEntry;
            Match match = Regex.Match(m_refDirectoryEntry.Path, @"\/W3SVC\/.+\/Root", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                // Removes the two literal path pieces from the match, so "/W3SVC/1/Root" becomes
                // "1".
                m_strWebSiteID = match.Value.Replace("/W3SVC/", "").Replace("/Root", "");
            }
            else
            {
                // A path without a W3SVC site segment is rejected, so every instance built from an
                // entry has a site id.
                throw new MissingSiteIdInDirectoryEntryPathException();
            }
            // IsWwwRoot needs m_refDirectoryEntry, which is why the entry is assigned first.
            if (IsWwwRoot)
            {
                // A root entry has no useful name of its own ("Root"), so the name comes from the
                // parent site node's ServerComment. Indexing [0] needs at least one value to be
                // present.
                m_strName = (string)m_refDirectoryEntry.Parent.Properties[Const_ServerComment][0];
                if (m_strName == "")
                {
                    // An empty ServerComment falls back to the id, so a site 3 with no comment is
                    // named "3".
                    m_strName = m_strWebSiteID;
                }
            }
            else
            {
                // For a virtual directory the name is the last path segment, for example "App" for
                // .../Root/App.
                m_strName = m_refDirectoryEntry.Name;
            }
        }
        protected IISApplication()
        {
            m_refDirectoryEntry = null;
        }
        //-------------------------------------------------------------------------------------------
        #endregion
        #region Properties
        //-------------------------------------------------------------------------------------------
        public virtual bool IsWwwRoot
        {
            get
            {
                return !Regex.IsMatch(m_refDirectoryEntry.Path, @"IIS:\/\/.+\/W3SVC\/.+\/Root\/.+", RegexOptions.IgnoreCase);
            }
        }
        public virtual bool Exists
        {
            get
            {
                // Defaults to false so that the two expected COM failures below can leave the
                // result unchanged.
                bool blnResult = false;
                try
                {
                    System.String applicationPath = null;

                    if (IsWwwRoot)
                    {
                        // The path is rebuilt against localhost from the site id and name, not
                        // taken from the entry's own path, so the check always looks at the local
                        // metabase.
                        applicationPath = String.Format("IIS://{0}/W3SVC/{1}/Root", "localhost", m_strWebSiteID);
                    }
                    else
                    {
                        applicationPath = String.Format("IIS://{0}/W3SVC/{1}/Root/{2}", "localhost", m_strWebSiteID, m_strName);
                    }
                    // The static DirectoryEntry.Exists only tries to bind the path. It does not
                    // use m_refDirectoryEntry.
                    blnResult = System.DirectoryServices.DirectoryEntry.Exists(applicationPath);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // Erwartungsgemaess kann die Eigenschaft deswegen nicht bestimmt werden weil der Verzeichnisdienstprovider nicht auf dem Rechner installiert ist.
                    if (ex.ErrorCode == unchecked((int)(0x80070003))) 
                    {
                        blnResult = false;
                    }
                    // Erwartungsgemaess existiert die virtuelle Anwendung nicht
                    else if (ex.ErrorCode == unchecked((int)(0x80005000)))
                    {
                        blnResult = false;
                    }
                    else
                    {
                        // Any other COM error code is rethrown with its stack intact, so the
                        // property never hides unexpected failures.
                        throw;
                    }
                }
                return blnResult;
            }
        }
        protected int VirtualDirectoryAccessFlags
        {
            get
            {
                // Shared by the Read, Write, ScriptSourceAccess and execute-permission getters.
                // The unboxing cast requires the stored value to be an int.
                int intResult = (int)m_refDirectoryEntry.Properties["AccessFlags"][0];
                return intResult;
            }
        }
        public string AccountName
        {
            get
            {
                // With anonymous access on, returns the anonymous user name, stripping the prefix
                // only when it names this machine. On machine HOST, "HOST\web" becomes "web",
                // while "OTHER\web" and "web" come back unchanged.
                if (DirectorySecurity_AnonymousAuthentication)
                {
                    string strAccountName = DirectorySecurity_AnonymousUserName;
                    int intPosition = strAccountName.IndexOf('\\');
                    if (intPosition >= 0)
                    {
                        string strMachineName = strAccountName.Substring(0, intPosition);
                        // Compared case-insensitively, so "host\web" is stripped on machine HOST.
                        if (String.Compare(strMachineName, System.Environment.MachineName, true) == 0)
                        {
                            strAccountName = strAccountName.Substring(intPosition + 1);
                            return strAccountName;
                        }
                        else
                        {
                            return strAccountName;
                        }
                    }
                    else
                    {
                        return strAccountName;
                    }
                }
                else
                {
                    // Without anonymous authentication a fixed group name is returned in place of
                    // a user account.
                    return "asws_group";
                }
            }
        }
        public bool IsOnVisionWebServicesApplication
        {
            get
            {
                // Both parts are needed: content must be a local directory, and that directory
                // must hold the web services assembly under bin. Redirects and UNC shares are
                // never counted.
                return (this.VirtualDirectoryContentsSource == VirtualDirectoryContentsSourceTypes.DirectoryLocatedOnThisComputer && this.IsWebServicesApplication(this.VirtualDirectoryLocalPath));
            }
        }
        protected bool IsWebServicesApplication(string path)
        {
            // The relative part is appended to the application's physical path, for example
            // C:\inetpub\wwwroot\App\bin\EvroLix.WebServices.dll.
            string strPath = System.IO.Path.Combine(path, @"bin\EvroLix.WebServices.dll");
            return System.IO.File.Exists(strPath);
        }

        public virtual string Name
        {
            get
            {
                return m_strName;
            }
        }

        public virtual string SiteID
        {
            get
            {
                return m_strWebSiteID;
            }
        }
        public virtual System.Version OVWSVersion
        {
            get
            {
                // The version is read from the same bin assembly that IsWebServicesApplication
                // checks for, found under VirtualDirectoryLocalPath.
                return this.GetWSVersion(VirtualDirectoryLocalPath);
            }
        }
        protected System.Version GetWSVersion(string applicaitonPhysicalPath)
        {
            try
            {
                string strPath = System.IO.Path.Combine(applicaitonPhysicalPath, @"bin\EvroLix.WebServices.dll");
                // Loads the assembly into the calling process just to read its assembly name and
                // version.
                System.Reflection.Assembly objAssembly = System.Reflection.Assembly.LoadFile(strPath);
                if (objAssembly == null)
                {
                    return new System.Version(0, 0, 0, 0);
                }
                else
                {
                    return objAssembly.GetName().Version;
                }
            }
            catch (System.Exception)
            {
                return new System.Version(0, 0, 0, 0);
            }
        }
        protected bool IsIIsVirtualDir
        {
            get
            {
                // Case-insensitive compare of the metabase schema class. Entries of other classes,
                // such as plain web directories, take the last branch of
                // VirtualDirectoryLocalPath.
                return String.Compare(m_refDirectoryEntry.SchemaClassName, "IISWebVirtualDir", true) == 0;
            }
        }
        protected string WWWRootPath
        {
            get
            {
                // Reads Path from the parent entry. For a directory directly under Root, this is
                // the site's physical root folder.
                return (string)m_refDirectoryEntry.Parent.Properties["Path"][0];
            }
        }
        public virtual Sid GetNotImpersonatedCodeIdentity(IISApplication iisApplication)
        {
            // The base implementation returns null; derived types may override it.
            return null;
        }

        public bool IsAspNetApplicationExtensionInstalled
        {
            get
            {
                // http://support.microsoft.com/kb/890918/en-us
                //Setting "aspnet isapi.dll" to require that files map  
                // to certain extensions was not possible in the 
                // IIS 6.0 Manager GUI. 
                //These are the mappings that you need to have for an ASP.NET 
                // application: 
                //asmx
                //aspx


                // to configured using the "ScriptMaps" property below (using 
                // ADSIEdit.msc, for example). 

                PropertyValueCollection refCollection = m_refDirectoryEntry.Properties["ScriptMaps"];

                // A missing ScriptMaps collection means no mapping can exist.
                if (refCollection == null)
                {
                    return false;
                }
                else
                {
                    // Filled with each extension in turn. For "aspx" the pattern is
                    // \.aspx,(.)+aspnet_isapi\.dll, which matches a script map entry such as
                    // ".aspx,C:\...\aspnet_isapi.dll,1,GET". The pattern is unanchored and
                    // case-sensitive.
                    string strPattern = @"\.{0},(.)+aspnet_isapi\.dll";
                    string strRegEx = "";

                    bool blnResult = false;
                    // Every extension needs its own matching rule. The flag is reset for each
                    // extension, so a match for asmx cannot count for aspx.
                    foreach (string strItem in m_aryAspNetMappings)
                    {
                        strRegEx = String.Format(strPattern, strItem);
                        blnResult = false;
                        foreach (string strRule in refCollection)
                        {
                            blnResult = Regex.IsMatch(strRule, strRegEx);
                            if (blnResult == true)
                            {
                                // One matching rule is enough for this extension.
                                break;
                            }
                        }
                        if (blnResult == false)
                        {
                            // Returns on the first extension that has no mapping. An empty
                            // ScriptMaps collection fails here on "asmx".
                            return false;
                        }
                    }
                    return true;
                }
            }
        }
        public WSPropertyInfo IsAspNetApplicationExtensionInstalledInfo
        {
            get
            {
                // The caption is looked up outside the try, so a failure in the string lookup
                // propagates to the caller.
                string strText1 = Strings.Singleton.GetStringByID("IIS_ApplicationExtension");
                string strText2 = "";
                bool blnIsCorrect = false;
                try
                {
                    if (IsAspNetApplicationExtensionInstalled == true)
                    {
                        strText2 = Strings.Singleton.GetStringByID("IIS_ApplicationExtensionTrue");
                        blnIsCorrect = true;
                    }
                    else
                    {
                        strText2 = Strings.Singleton.GetStringByID("IIS_ApplicationExtensionFalse");
                        blnIsCorrect = false;
                    }
                    WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                    return refResult;
                }
                catch (System.Exception ex)
                {
                    // Any exception while reading ScriptMaps becomes an incorrect entry whose text
                    // carries the exception message.
                    strText2 = Strings.Singleton.GetStringWithParameters("Msg_FailedToEvaluateProperty", new string[] { ex.Message });
                    blnIsCorrect = false;
                    WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                    return refResult;
                }
            }
        }

        public virtual VirtualDirectoryContentsSourceTypes VirtualDirectoryContentsSource
        {
            get
            {
                // Stays null if reading HttpRedirect throws; the failure is swallowed and the path
                // checks below decide the result.
                PropertyValueCollection refCollection = null;
                try
                {
                    // Instead of checking the SchemaClassName of the Virtual Directory
                    // the HttpRedirect Property is accessed. Under IIS 5.5 there does not exist
                    // a IISWebDir, but the call to "GetEx" returns the list of all available
                    // and valid property names.
                    refCollection = m_refDirectoryEntry.Properties["HttpRedirect"];
                }
                catch(System.Exception)
                {

                }

                // A non-empty first HttpRedirect value wins over any path check and classifies the
                // directory as a redirect.
                if ((refCollection != null) && (refCollection.Count > 0))
                {
                    string strValue = (string)refCollection[0];
                    if (strValue.Length > 0)
                    {
                        return VirtualDirectoryContentsSourceTypes.RedirectorToURL;
                    }
                }


                // Only reached when there is no redirect. The value comes from the three-way path
                // rule in VirtualDirectoryLocalPath.
                string strLocalPath = VirtualDirectoryLocalPath;

                // A UNC path such as \\server\share\app is classified as a share on another
                // machine.
                if ((strLocalPath != null) && (strLocalPath.Substring(0, 2) == @"\\"))
                {
                    return VirtualDirectoryContentsSourceTypes.ShareLocatedOnAnotherComputer;
                }
                // Everything else, including a null path, counts as a local directory.
                return VirtualDirectoryContentsSourceTypes.DirectoryLocatedOnThisComputer;
            }
        }
        public WSPropertyInfo VirtualDirectoryContentsSourceInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryContentsSource");
                string strText2 = "";
                bool blnIsCorrect = true;

                // Only a local directory gets a true verdict; shares and redirects are flagged
                // incorrect. An enum value without a case keeps the empty text and true verdict.
                switch (this.VirtualDirectoryContentsSource)
                {
                    case VirtualDirectoryContentsSourceTypes.DirectoryLocatedOnThisComputer:
                        strText2 = Strings.Singleton.GetStringByID("IIS_DirectoryLocatedOnThisComputer");
                        blnIsCorrect = true;
                        break;
                    case VirtualDirectoryContentsSourceTypes.ShareLocatedOnAnotherComputer:
                        strText2 = Strings.Singleton.GetStringByID("IIS_ShareLocatedOnAnotherComputer");
                        blnIsCorrect = false;
                        break;
                    case VirtualDirectoryContentsSourceTypes.RedirectorToURL:
                        strText2 = Strings.Singleton.GetStringByID("IIS_RedirectorToURL");
                        blnIsCorrect = false;
                        break;
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        public virtual string VirtualDirectoryLocalPath
        {
            get
            {
                // A site root uses its own Path property unchanged.
                if (IsWwwRoot)
                {
                    return (string)m_refDirectoryEntry.Properties["Path"][0];
                }
                else if (IsIIsVirtualDir)
                {
                    // A virtual directory normally carries its own physical Path.
                    string strPath = (string)m_refDirectoryEntry.Properties["Path"][0];
                    // When a virtual directory's Path equals the site root path, its name is
                    // appended. With root C:\inetpub\wwwroot and entry App, the result is
                    // C:\inetpub\wwwroot\App.
                    if (String.Compare(strPath, WWWRootPath, true) == 0)
                    {
                        return System.IO.Path.Combine(strPath, m_refDirectoryEntry.Name);
                    }
                    else
                    {
                        return strPath;
                    }
                }
                else
                {
                    // Other entry classes use the parent's path plus the entry name.
                    return System.IO.Path.Combine(WWWRootPath, m_refDirectoryEntry.Name);
                }
            }
        }
        public virtual WSPropertyInfo VirtualDirectoryLocalPathInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPath");
                string strText2 = this.VirtualDirectoryLocalPath;
                // The verdict tests whether the directory exists on the machine running this code,
                // so UNC paths depend on that machine's access to the share.
                bool blnIsCorrect = System.IO.Directory.Exists(strText2);
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        public bool VirtualDirectoryLocalPathPermission_LogVisits
        {
            get
            {
                // The metabase stores the inverse flag, DontLog. A value of "True" in any case
                // means visits are not logged, so the getter returns false.
                string strValue = System.Convert.ToString(m_refDirectoryEntry.Properties["DontLog"][0]);
                if (String.Compare(strValue, "True", true) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public WSPropertyInfo VirtualDirectoryLocalPathPermission_LogVisitsInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPathPermission_LogVisits");
                string strText2 = (this.VirtualDirectoryLocalPathPermission_LogVisits == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                // Built with the informational value type and a null last argument, not a
                // correct/incorrect verdict. The same pattern is used for the other purely
                // informational permissions.
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, WSPropertyInfoValueType.Info, null);
                return refResult;
            }
        }
        public bool VirtualDirectoryLocalPathPermission_ContentIndexed
        {
            get
            {
                // Convert.ToString turns a stored bool into "True" or "False". The
                // case-insensitive compare then gives true only for a true value.
                string strValue = System.Convert.ToString(m_refDirectoryEntry.Properties["ContentIndexed"][0]);
                if (String.Compare(strValue, "True", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo VirtualDirectoryLocalPathPermission_ContentIndexedInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPathPermission_ContentIndexed");
                string strText2 = (this.VirtualDirectoryLocalPathPermission_ContentIndexed == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, WSPropertyInfoValueType.Info, null);
                return refResult;
            }
        }
        public bool VirtualDirectoryLocalPathPermission_Read
        {
            get
            {
                int intValue = this.VirtualDirectoryAccessFlags;
                // Bit 0x1 of AccessFlags is read access. With AccessFlags 0x201, Read is true,
                // Write is false and execute permissions are ScriptOnly.
                if ((intValue & 1) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo VirtualDirectoryLocalPathPermission_ReadInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPathPermission_Read");
                string strText2 = "";
                bool blnIsCorrect = true;
                // Missing read access is the only case in this pair that is flagged incorrect.
                if (this.VirtualDirectoryLocalPathPermission_Read == true)
                {
                    blnIsCorrect = true;
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    blnIsCorrect = false;
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        public bool VirtualDirectoryLocalPathPermission_Write
        {
            get
            {
                int intValue = this.VirtualDirectoryAccessFlags;
                // Bit 0x2 of AccessFlags is write access. It is only reported as information, with
                // no verdict.
                if ((intValue & 2) == 2)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo VirtualDirectoryLocalPathPermission_WriteInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPathPermission_Write");
                string strText2 = (this.VirtualDirectoryLocalPathPermission_Write == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, WSPropertyInfoValueType.Info, null);
                return refResult;
            }
        }

        public bool VirtualDirectoryLocalPathPermission_ScriptSourceAccess
        {
            get
            {
                int intValue = this.VirtualDirectoryAccessFlags;
                // Bit 0x10 of AccessFlags is script source access.
                if ((intValue & 0x10) == 0x10)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo VirtualDirectoryLocalPathPermission_ScriptSourceAccessInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPathPermission_ScriptSourceAccess");
                string strText2 = (this.VirtualDirectoryLocalPathPermission_ScriptSourceAccess == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, WSPropertyInfoValueType.Info, null);
                return refResult;
            }
        }
        public bool VirtualDirectoryLocalPathPermission_DirectoryBrowsing
        {
            get
            {
                // Read as Int64 so that bit 31 can be tested without a sign problem. A value of
                // 0x80000000 ANDed with the long mask gives 2147483648, which is greater than 0.
                long intValue = System.Convert.ToInt64(m_refDirectoryEntry.Properties["DirBrowseFlags"][0]);
                return (intValue & Const_BitMask_EnableDirectoryBrowse) > 0;
            }
        }
        public WSPropertyInfo VirtualDirectoryLocalPathPermission_DirectoryBrowsingInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_VirtualDirectoryLocalPathPermission_DirectoryBrowsing");
                string strText2 = (this.VirtualDirectoryLocalPathPermission_DirectoryBrowsing == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, WSPropertyInfoValueType.Info, null);
                return refResult;
            }
        }
        public virtual bool IsDefaultContentPageEnabled
        {
            get
            {
                int intValue = System.Convert.ToInt32(m_refDirectoryEntry.Properties["DirBrowseFlags"][0]);
                // Tests bit 0x40000000. A DirBrowseFlags value of 0x40000000 returns true, and 0
                // returns false.
                return (intValue & Const_BitMask_EnableDefaultContentPage) > 0;
            }
        }
        public virtual bool IsDefaultAspxIncluded
        {
            get
            {
                PropertyValueCollection refCollection = m_refDirectoryEntry.Properties["DefaultDoc"];
                // An empty DefaultDoc collection means default.aspx cannot be listed.
                if (refCollection.Count > 0)
                {
                    // Only the first value is examined. It is a single comma-separated list such
                    // as "Default.htm,Default.aspx".
                    string strValue = Convert.ToString(refCollection[0]);
                    // An unanchored, case-insensitive match, so "index.htm,Default.aspx" returns
                    // true.
                    return Regex.IsMatch(strValue, @"default\.aspx", RegexOptions.IgnoreCase);
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo IsDefaultContentPageEnabledPropertyInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_Documents_DefaultContentPage");
                string strText2 = "";
                bool blnIsCorrect = false;
                try
                {
                    // The verdict becomes true only when the default page is enabled and
                    // default.aspx is listed; both other branches keep the initial false.
                    if (this.IsDefaultContentPageEnabled == true)
                    {
                        if (IsDefaultAspxIncluded == true)
                        {
                            strText2 = Strings.Singleton.GetStringByID("IIS_Msg_DefaultAspxIsDefaultPage");
                            blnIsCorrect = true;
                        }
                        else
                        {
                            strText2 = Strings.Singleton.GetStringByID("IIS_Msg_DefaultAspxIsNotDefaultPage");
                        }
                    }
                    else
                    {
                        strText2 = Strings.Singleton.GetStringByID("IIS_Msg_DefaultContentPageIsDisabled");
                    }
                    WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                    return refResult;
                }
                catch (System.Exception ex)
                {
                    blnIsCorrect = false;
                    // Here the full exception text, including the stack trace, becomes the display
                    // text, unlike the message-only text used for the script map check.
                    strText2 = ex.ToString();
                    WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                    return refResult;
                }
            }
        }
        public string ApplicationName
        {
            get
            {
                // The unboxing cast to string allows null, which ApplicationNameInfo handles.
                string strValue = (string)m_refDirectoryEntry.Properties["AppFriendlyName"][0];
                return strValue;
            }
        }
        public WSPropertyInfo ApplicationNameInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_ApplicationName");
                string strText2 = this.ApplicationName;
                // A null friendly name is flagged incorrect and shown as an empty string.
                bool blnIsCorrect = strText2 != null;
                strText2 = strText2 == null ? string.Empty : strText2;
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        public ApplicationExecutePermissionsTypes ApplicationExecutePermissions
        {
            get
            {
                int intValue = this.VirtualDirectoryAccessFlags;
                // 512 (0x200) is the script bit and 4 is the execute bit. Execute counts only when
                // script is also set, so 0x204 gives ScriptAndExecutable, 0x200 gives ScriptOnly,
                // and 0x004 alone gives None.
                if ((intValue & 512) > 0)
                {
                    if ((intValue & 4) > 0)
                    {
                        return ApplicationExecutePermissionsTypes.ScriptAndExecutable;
                    }
                    else
                    {
                        return ApplicationExecutePermissionsTypes.ScriptOnly;
                    }
                }
                else
                {
                    return ApplicationExecutePermissionsTypes.None;
                }
            }
        }
        public WSPropertyInfo ApplicationExecutePermissionsInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_ApplicationExecutePermissions");
                string strText2 = "";
                bool blnIsCorrect = true;
                // No script execution at all is the only case flagged incorrect.
                switch (this.ApplicationExecutePermissions)
                {
                    case ApplicationExecutePermissionsTypes.None:
                        blnIsCorrect = false;
                        strText2 = Strings.Singleton.GetStringByID("IIS_ApplicationExecutePermissions_None");
                        break;
                    case ApplicationExecutePermissionsTypes.ScriptOnly:
                        blnIsCorrect = true;
                        strText2 = Strings.Singleton.GetStringByID("IIS_ApplicationExecutePermissions_ScriptOnly");
                        break;
                    case ApplicationExecutePermissionsTypes.ScriptAndExecutable:
                        blnIsCorrect = true;
                        strText2 = Strings.Singleton.GetStringByID("IIS_ApplicationExecutePermissions_ScriptAndExecutable");
                        break;
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        //-----
        public bool EnableSessionState
        {
            get
            {
                // Same "True" text test as the other boolean metabase values, so a stored bool
                // false or any other text returns false.
                string strValue = System.Convert.ToString(m_refDirectoryEntry.Properties["AspAllowSessionState"][0]);
                if (String.Compare(strValue, "True", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo EnableSessionStateInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_EnableSessionState");
                string strText2 = "";
                bool blnIsCorrect = true;
                if (EnableSessionState)
                {
                    blnIsCorrect = true;
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    blnIsCorrect = false;
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        public int SessionTimeOut
        {
            get
            {
                // The raw number is returned without conversion or range checks.
                int intValue = (int)m_refDirectoryEntry.Properties["AspSessionTimeout"][0];
                return intValue;
            }
        }
        public WSPropertyInfo SessionTimeOutInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_SessionTimeOut");
                // The timeout is shown as a number and always accepted as correct.
                string strText2 = this.SessionTimeOut.ToString();
                bool blnIsCorrect = true;
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        public bool EnableBuffering
        {
            get
            {
                // Read like the other boolean ASP settings; a disabled buffer is flagged incorrect
                // in the Info property.
                string strValue = System.Convert.ToString(m_refDirectoryEntry.Properties["AspBufferingOn"][0]);
                if (String.Compare(strValue, "True", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo EnableBufferingInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_EnableBuffering");
                string strText2 = "";
                bool blnIsCorrect = true;
                if (EnableBuffering)
                {
                    blnIsCorrect = true;
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    blnIsCorrect = false;
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        public bool EnableParentPaths
        {
            get
            {
                // The same boolean text test; EnableParentPathsInfo flags false as incorrect.
                string strValue = System.Convert.ToString(m_refDirectoryEntry.Properties["AspEnableParentPaths"][0]);
                if (String.Compare(strValue, "True", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public WSPropertyInfo EnableParentPathsInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_EnableParentPaths");
                string strText2 = "";
                bool blnIsCorrect = true;
                if (EnableParentPaths)
                {
                    blnIsCorrect = true;
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    blnIsCorrect = false;
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        public string AspScriptLanguage
        {
            get
            {
                // The unboxing cast to string; the Info property shows it as is with a true
                // verdict.
                string strValue = (string)m_refDirectoryEntry.Properties["AspScriptLanguage"][0];
                return strValue;
            }
        }
        public WSPropertyInfo AspScriptLanguageInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_AspScriptLanguage");
                string strText2 = this.AspScriptLanguage;
                bool blnIsCorrect = true;
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        public int AspScriptTimeout
        {
            get
            {
                // The raw number; AspScriptTimeoutInfo always accepts it.
                int intValue = (int)m_refDirectoryEntry.Properties["AspScriptTimeout"][0];
                return intValue;
            }
        }
        public WSPropertyInfo AspScriptTimeoutInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_AspScriptTimeout");
                string strText2 = this.AspScriptTimeout.ToString();
                bool blnIsCorrect = true;
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        //-----
        public virtual bool DirectorySecurity_AnonymousAuthentication
        {
            get
            {
                // Bit 0x01 of AuthFlags is anonymous access.
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                if ((intValue & 0x01) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Read-modify-write of the whole AuthFlags value, so the other authentication bits
                // are kept. Clearing anonymous on 0x05 gives 0x05 & 0xFFFE = 0x04.
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                if (value == true)
                {
                    intValue = intValue | 0x01;
                }
                else
                {
                    intValue = intValue & 0xFFFE;
                }
                m_refDirectoryEntry.Properties["AuthFlags"][0] = intValue;
                // Commits straight away, which also writes any other change already staged on this
                // entry, such as the anonymous user name or password.
                m_refDirectoryEntry.CommitChanges();
            }
        }
        public virtual WSPropertyInfo DirectorySecurity_AnonymousAuthenticationInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_AnonymousAuthentication");
                string strText2 = "";
                bool blnIsCorrect = true;
                if (this.DirectorySecurity_AnonymousAuthentication == true)
                {
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                // The verdict does not judge this flag alone. It is false only when anonymous,
                // basic and integrated authentication are all off; digest and passport are not
                // counted.
                if ( (this.DirectorySecurity_AnonymousAuthentication == false) &&
                     (this.DirectorySecurity_BasicAuthentication == false) &&
                     (this.DirectorySecurity_IntegratedWindowsAuthentication == false))
                {
                    blnIsCorrect = false;
                }
                else
                {
                    blnIsCorrect=true;
                }

                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        //-----
        public virtual bool DirectorySecurity_IntegratedWindowsAuthentication
        {
            get
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                // Bit 0x04 of AuthFlags is integrated Windows authentication.
                if ((intValue & 0x04) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                if (value == true)
                {
                    intValue = intValue | 0x04;
                }
                else
                {
                    // Clearing the bit on 0x07 gives 0x07 & 0xFFFB = 0x03, leaving anonymous and
                    // basic on.
                    intValue = intValue & 0xFFFB;
                }
                m_refDirectoryEntry.Properties["AuthFlags"][0] = intValue;
                m_refDirectoryEntry.CommitChanges();
            }
        }
        public virtual WSPropertyInfo DirectorySecurity_IntegratedWindowsAuthenticationInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_IntegratedWindowsAuthentication");
                string strText2 = "";
                bool blnIsCorrect = false;
                if (this.DirectorySecurity_IntegratedWindowsAuthentication == true)
                {
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                // Uses the same three-flag rule as the anonymous and basic Info properties, so all
                // three report the same verdict for a given AuthFlags value.
                if ((this.DirectorySecurity_AnonymousAuthentication == false) &&
                    (this.DirectorySecurity_BasicAuthentication == false) &&
                    (this.DirectorySecurity_IntegratedWindowsAuthentication == false))
                {
                    blnIsCorrect = false;
                }
                else
                {
                    blnIsCorrect = true;
                }

                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        //-----
        public bool DirectorySecurity_DigestAuthentication
        {
            get
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                // Bit 0x10 of AuthFlags is digest authentication.
                if ((intValue & 0x10) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                if (value == true)
                {
                    intValue = intValue | 0x10;
                }
                else
                {
                    // Clearing the bit on 0x13 gives 0x13 & 0xFFEF = 0x03.
                    intValue = intValue & 0xFFEF;
                }
                m_refDirectoryEntry.Properties["AuthFlags"][0] = intValue;
                m_refDirectoryEntry.CommitChanges(); 
            }
        }
        public WSPropertyInfo DirectorySecurity_DigestAuthenticationInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_DigestAuthentication");
                string strText2 = (this.DirectorySecurity_DigestAuthentication == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                // Digest is always reported correct and plays no part in the three-flag rule.
                bool blnIsCorrect = true;
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        //-----
        public virtual bool DirectorySecurity_BasicAuthentication
        {
            get
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                // Bit 0x02 of AuthFlags is basic authentication.
                if ((intValue & 0x02) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                if (value == true)
                {
                    intValue = intValue | 0x02;
                }
                else
                {
                    // Clearing the bit on 0x03 gives 0x03 & 0xFFFD = 0x01.
                    intValue = intValue & 0xFFFD;
                }
                m_refDirectoryEntry.Properties["AuthFlags"][0] = intValue;
                m_refDirectoryEntry.CommitChanges();
            }
        }
        public virtual WSPropertyInfo DirectorySecurity_BasicAuthenticationInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_BasicAuthentication");
                string strText2 = "";
                bool blnIsCorrect = true;
                if (this.DirectorySecurity_BasicAuthentication == true)
                {
                    strText2 = Strings.Singleton.GetStringByID("Const_True");
                }
                else
                {
                    strText2 = Strings.Singleton.GetStringByID("Const_False");
                }
                // Basic on its own is enough to pass this rule. AuthFlags 0x02 is correct, while
                // 0x10 (digest only) is not.
                if ((this.DirectorySecurity_AnonymousAuthentication == false) &&
                    (this.DirectorySecurity_BasicAuthentication == false) &&
                    (this.DirectorySecurity_IntegratedWindowsAuthentication == false))
                {
                    blnIsCorrect = false;
                }
                else
                {
                    blnIsCorrect = true;
                }

                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }

        //-----
        public bool DirectorySecurity_DotNetPassportAuthentication
        {
            get
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                // Bit 0x40 of AuthFlags is passport authentication. It is reported only as
                // information.
                if ((intValue & 0x40) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                int intValue = (int)m_refDirectoryEntry.Properties["AuthFlags"][0];
                if (value == true)
                {
                    intValue = intValue | 0x40;
                }
                else
                {
                    // Clearing the bit on 0x41 gives 0x41 & 0xFFBF = 0x01.
                    intValue = intValue & 0xFFBF;
                }
                m_refDirectoryEntry.Properties["AuthFlags"][0] = intValue;
                m_refDirectoryEntry.CommitChanges(); 
            }
        }
        public WSPropertyInfo DirectorySecurity_DotNetPassportAuthenticationInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_DotNetPassportAuthentication");
                string strText2 = (this.DirectorySecurity_DotNetPassportAuthentication == true) ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False");
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, WSPropertyInfoValueType.Info, null);
                return refResult;
            }
        }
        //-----
        public virtual string DirectorySecurity_AnonymousUserName
        {
            get
            {
                // Also the source for AccountName and for the machine-prefix check in
                // DirectorySecurity_AnonymousUserNameInfo.
                string strValue = (string)m_refDirectoryEntry.Properties["AnonymousUserName"][0];
                return strValue;
            }
            set
            {
                // Unlike the AuthFlags setters, this does not call CommitChanges. The value stays
                // in the entry's property cache until something calls CommitChanges on this entry,
                // as any authentication setter does.
                m_refDirectoryEntry.Properties["AnonymousUserName"][0] = value;
            }
        }
        public virtual WSPropertyInfo DirectorySecurity_AnonymousUserNameInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_AnonymousUserName");
                string strText2 = this.DirectorySecurity_AnonymousUserName;
                bool blnIsCorrect = true;
                // A backslash at position 0 is treated as having no machine prefix, unlike
                // AccountName, which also checks position 0.
                int intPosition = strText2.IndexOf("\\");
                if (intPosition > 0)
                {
                    string strMachineName = strText2.Substring(0, intPosition);
                    // A prefix naming this machine (in any case) is accepted. Any other prefix,
                    // such as a domain, is flagged incorrect.
                    if (String.Compare(strMachineName, System.Environment.MachineName, true) == 0)
                    {
                        blnIsCorrect = true;
                    }
                    else
                    {
                        blnIsCorrect = false;
                        // For a non-local account, the display text becomes a localized message
                        // that embeds the full account name.
                        strText2 = Strings.Singleton.GetStringWithReplace("IIS_DirectorySecurity_Msg_UseLocalUsersOnly", new string[] { strText2 });
                    }
                }
                else
                {
                    blnIsCorrect = true;
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        //-----
        public string DirectorySecurity_AnonymousUserNamePassword
        {
            get
            {
                string strValue = (string)m_refDirectoryEntry.Properties["AnonymousUserPass"][0];
                return strValue;
            }
            set
            {
                // Staged only, like the user name setter; nothing reaches the metabase until this
                // entry is committed.
                m_refDirectoryEntry.Properties["AnonymousUserPass"][0] = value;
            }
        }
        public WSPropertyInfo DirectorySecurity_AnonymousUserNamePasswordInfo
        {
            get
            {
                string strText1 = Strings.Singleton.GetStringByID("IIS_DirectorySecurity_AnonymousUserNamePassword");
                // The display text is a fixed mask, so the stored password is never shown.
                string strText2 = "********";
                bool blnIsCorrect = true;
                // Flagged incorrect only when anonymous access is on and the stored password is
                // the empty string; the mask is then cleared too.
                if ((this.DirectorySecurity_AnonymousAuthentication == true) && (this.DirectorySecurity_AnonymousUserNamePassword == ""))
                {
                    blnIsCorrect = false;
                    strText2 = "";
                }
                WSPropertyInfo refResult = new WSPropertyInfo(strText1, strText2, blnIsCorrect);
                return refResult;
            }
        }
        //-----
        //-------------------------------------------------------------------------------------------
        #endregion

        public static bool DoesVirtualDirectoryNameContainInvalidCharacters(string name)
        {
            // True if the name contains any character other than ASCII letters, digits,
            // underscore, hyphen or dot. "my app" returns true, "my_app-1.0" returns false, and an
            // empty name returns false.
            bool blnResult = Regex.IsMatch(name, @"[^a-zA-Z0-9_\-\.]{1,1}");
            return blnResult;
        }
        
    }
}
