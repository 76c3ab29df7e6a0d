using System;
using System.DirectoryServices;
using EltaNor.WindowsSecurity;
using System.IO;
using EvroLix.WebConfiguration;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebConfiguration {
  public class IIS6Application : IISApplication {
    /// <summary>
    /// Metabase property name shared by the reader below and by the value written when a virtual
    /// directory is created.
    /// </summary>
    private const string ADSI_AspBufferingLimit = "AspBufferingLimit";

    public IIS6Application(DirectoryEntry directoryEntry) : base(directoryEntry) {
    }

    public string ApplicationPool {
      get {
        // Reads the first value of AppPoolId on the wrapped entry; the cast expects that value to
        // be a string.
        string value = (string)m_refDirectoryEntry.Properties["AppPoolId"][0];
        return value;
      }
    }

    public WSPropertyInfo ApplicationPoolInfo {
      get {
        string name = Strings.Singleton.GetStringByID("IIS_ApplicationPool");
        string value = this.ApplicationPool;
        bool isValid = true;
        return new WSPropertyInfo(name, value, isValid);
      }
    }

    public int AspBufferingLimit {
      get {
        // Takes the first value of the property and casts it to int. AspBufferingLimitInfo catches
        // any exception raised here, including from the cast.
        int aspBufferingLimit = (int)m_refDirectoryEntry.Properties[ADSI_AspBufferingLimit][0];
        return aspBufferingLimit;
      }
    }

    public WSPropertyInfo AspBufferingLimitInfo {
      get {
        try {
          string name = Strings.Singleton.GetStringByID("IIS_AspBufferingLimit");
          int value = this.AspBufferingLimit;
          string strValue = value.ToString();
          // Reported as Info rather than valid or invalid, so ToString shows the info label. On
          // error, the exception text becomes the value of an invalid node.
          return new WSPropertyInfo(name, strValue, WSPropertyInfoValueType.Info, null);
        } catch (Exception ex) {
          return new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_AspBufferingLimit"), ex.ToString(), false);
        }
      }
    }

    /// <summary>
    /// Uses the argument, not this instance, and the argument is cast to IIS6Application. Its pool
    /// is looked up on localhost by name. LocalSystem, LocalService and NetworkService map to the
    /// matching well-known Sid, and Configurable builds a Sid from the configured user name. Any
    /// other identity type returns null.
    /// </summary>
    public override Sid GetNotImpersonatedCodeIdentity(IISApplication iisApplication) {
      IIS6Application iis6Application = iisApplication as IIS6Application;
      ApplicationPool applicationPool = IISConfiguration.GetApplicationPool("localhost", iis6Application.ApplicationPool);
      switch (applicationPool.Identity_ApplicationPoolIdentity) {
        case ApplicationPoolIdentityTypes.LocalSystem:
          return Sids.LocalSystem;
        case ApplicationPoolIdentityTypes.LocalService:
          return Sids.LocalService;
        case ApplicationPoolIdentityTypes.NetworkService:
          return Sids.NetworkService;
        case ApplicationPoolIdentityTypes.Configurable:
          return new Sid(applicationPool.Identity_ApplicationPoolIdentityUserName);
      }
      return null;
    }

    public static bool DoesVirtualDirectoryExistInWebSite(string virtualDirectoryName, WebSite webSite) {
      // Binds by the local machine name, so it checks this machine even when creation used another
      // computer name.
      string sPath = String.Format(@"IIS://{0}/W3SVC/{1}/Root/{2}", Environment.MachineName, webSite.AdsiID, virtualDirectoryName);
      return DirectoryEntry.Exists(sPath);
    }

    public static List<WebSite> GetWebSites() {
      List<WebSite> webSites = new List<WebSite>();
      DirectoryEntry w3svcRoot = new DirectoryEntry(string.Format("IIS://{0}/W3SVC", Environment.MachineName));
      foreach (DirectoryEntry child in w3svcRoot.Children) {
        // Only children whose KeyType equals IIsWebServer, ignoring case, count as sites. The
        // child's Name is the path segment under W3SVC that the site-specific helpers take as the
        // ADSI id.
        if (string.Compare((string)child.Properties["KeyType"][0], "IIsWebServer", true) == 0) {
          webSites.Add(new WebSite((string)child.Properties[Const_ServerComment][0], child.Name));
        }
      }
      return webSites;
    }

    public static bool DoesApplicationPoolExist(string applicationPoolName) {
      string applicationPoolTemplate = "IIS://{0}/W3SVC/AppPools/{1}";
      string newApplicationPoolPath = string.Format(applicationPoolTemplate, Environment.MachineName, applicationPoolName);
      return DirectoryEntry.Exists(newApplicationPoolPath);
    }

    /// <summary>
    /// Commits twice, in order. The first commit persists the new virtual directory with its
    /// settings. Only after that can the second entry bind to its path and turn it into an
    /// application with AppCreate2 and a friendly name.
    /// </summary>
    public static void CreateVirtualDirectoryIIS6(string computerName, string webSiteAdsiID, string virtualDirectoryName, string physicalPath, bool enableAnonymousAuthentication, string anonymousUserName, string anonymousPassword) {
      DirectoryEntry virtualDirectory;
      DirectoryEntry webSiteRootEntry = new DirectoryEntry(string.Format(@"IIS://{0}/W3SVC/{1}/Root", computerName, webSiteAdsiID));
      var schema = webSiteRootEntry.SchemaClassName.ToString();
      virtualDirectory = webSiteRootEntry.Children.Add(virtualDirectoryName, "IISWebVirtualDir");
      virtualDirectory.Properties["Path"][0] = physicalPath;
      virtualDirectory.Properties["AccessScript"][0] = true;
      // DefaultDoc is a comma-separated list. For example, "Default.htm,index.htm" gains "," plus
      // the default page, unless the text already contains that page.
      string defaultDocuments = (string)virtualDirectory.Properties["DefaultDoc"][0];
      if (!defaultDocuments.Contains(Const_DefaultPage)) {
        defaultDocuments = defaultDocuments + "," + Const_DefaultPage;
        virtualDirectory.Properties["DefaultDoc"][0] = defaultDocuments;
      }

      if (enableAnonymousAuthentication) {
        // AuthFlags is written as 1 with the given anonymous account when anonymous access is
        // requested, and as 4 otherwise.
        virtualDirectory.Properties["AuthFlags"][0] = 1;
        virtualDirectory.Properties["AnonymousUserName"][0] = anonymousUserName;
        virtualDirectory.Properties["AnonymousUserPass"][0] = anonymousPassword;
      } else {
        virtualDirectory.Properties["AuthFlags"][0] = 4;
      }
      // Script maps are appended to the new entry before the commit below, so they are saved
      // together with it.
      CreateAspNetScriptMaps(virtualDirectory);
      virtualDirectory.Properties[ADSI_AspBufferingLimit][0] = 209715200; // 200MB
      virtualDirectory.CommitChanges();

      // A fresh binding by path, which only works because the commit above has already created the
      // entry.
      DirectoryEntry virtualDirectoryEntry = new DirectoryEntry(string.Format(@"IIS://{0}/W3SVC/{1}/Root/{2}", computerName, webSiteAdsiID, virtualDirectoryName));
      virtualDirectoryEntry.Invoke("AppCreate2", new Object[] { 0 });
      virtualDirectoryEntry.Properties["AppFriendlyName"][0] = virtualDirectoryName;
      virtualDirectoryEntry.CommitChanges();
    }

    /// <summary>
    /// Appends entries to the entry's existing ScriptMaps list, each formatted as extension,
    /// handler path, flag number and allowed verbs; the caller must commit the entry. Classic ASP,
    /// IDC and server-side include handlers come from the inetsrv folder given by
    /// GetIIs6WorkingFolder. ASP.NET extensions point at aspnet_isapi.dll in the runtime directory
    /// of this process, so they target the running .NET version. Calling this twice on one entry
    /// appends every mapping again.
    /// </summary>
    public static void CreateAspNetScriptMaps(DirectoryEntry entry) {
      PropertyValueCollection pvc = entry.Properties["ScriptMaps"];
      string iisPath = GetIIs6WorkingFolder();
      string asp_dllPath = System.IO.Path.Combine(iisPath, "asp.dll");
      string ssinc_dllPath = System.IO.Path.Combine(iisPath, "ssinc.dll");
      string aspnet_isapi_dllPath = System.IO.Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "aspnet_isapi.dll");

      // Classic Asp IIS6
      pvc.Add(string.Format(@".asp,{0},5,GET,HEAD,POST,TRACE", asp_dllPath));
      pvc.Add(string.Format(@".cer,{0},5,GET,HEAD,POST,TRACE", asp_dllPath));
      pvc.Add(string.Format(@".cdx,{0},5,GET,HEAD,POST,TRACE", asp_dllPath));
      pvc.Add(string.Format(@".asa,{0},5,GET,HEAD,POST,TRACE", asp_dllPath));

      // IDC
      pvc.Add(string.Format(@".idc,{0},5,GET,POST", System.IO.Path.Combine(iisPath, "httpodbc.dll")));

      // Server side includes
      pvc.Add(string.Format(@".shtm,{0},5,GET,POST", ssinc_dllPath));
      pvc.Add(string.Format(@".shtml,{0},5,GET,POST", ssinc_dllPath));
      pvc.Add(string.Format(@".stm,{0},5,GET,POST", ssinc_dllPath));

      // ASP.Net
      string aspNetTemplate = @"{0},{1},{2},GET,HEAD,POST,DEBUG";
      pvc.Add(string.Format(aspNetTemplate, ".asax", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".ascx", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".ashx", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".asmx", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".aspx", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".axd", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".vsdisco", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".rem", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".soap", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".config", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".cs", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".csproj", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".vb", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".vbproj", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".webinfo", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".licx", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".resx", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".resources", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".xoml", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".rules", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".master", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".skin", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".compiled", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".browser", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".mdb", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".jsl", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".vjsproj", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".sitemap", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".msgx", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".ad", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".dd", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".ldd", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".sd", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".cd", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".adprototype", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".lddprototype", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".sdm", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".sdmDocument", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".ldb", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".svc", aspnet_isapi_dllPath, 1));
      pvc.Add(string.Format(aspNetTemplate, ".mdf", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".ldf", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".java", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".exclude", aspnet_isapi_dllPath, 5));
      pvc.Add(string.Format(aspNetTemplate, ".refresh", aspnet_isapi_dllPath, 5));
    }

    /// <summary>
    /// Creates the pool under AppPools on the given computer and commits it. Nothing here checks
    /// for an existing name; DoesApplicationPoolExist can be called first.
    /// </summary>
    public static void CreateApplicationPool(string computerName, string applicationPoolName) {
      DirectoryEntry newApplicationPool = new DirectoryEntry(string.Format("IIS://{0}/W3SVC/AppPools", computerName));
      DirectoryEntry appPool = newApplicationPool.Children.Add(applicationPoolName, "IIsApplicationPool");
      appPool.Properties["IdleTimeout"][0] = 0;                 // 0 means never shutdown
      appPool.Properties["AppPoolQueueLength"][0] = 65535;
      // These two flags are written as the strings "false", not as booleans.
      appPool.Properties["PingingEnabled"][0] = "false";
      appPool.Properties["RapidFailProtection"][0] = "false";
      appPool.CommitChanges();
    }

    /// <summary>
    /// The virtual directory must already exist, for example from CreateVirtualDirectoryIIS6,
    /// because AppCreate3 is invoked on its path with the pool name.
    /// </summary>
    public static void AssignVirtualDirectoryToApplicationPool(string computerName, string webSiteAdsiID, string virtualDirectory, string applicationPool) {
      DirectoryEntry newVDir = new DirectoryEntry(string.Format(@"IIS://{0}/W3SVC/{1}/Root/{2}", computerName, webSiteAdsiID, virtualDirectory));
      newVDir.Invoke("AppCreate3", new object[] { 0, applicationPool, 2 });
      newVDir.Properties["AppIsolated"][0] = "2";
      newVDir.CommitChanges();
    }

    /// <summary>
    /// Wraps the site's Root entry and sets the base class authentication properties. It enables
    /// either integrated Windows alone, or anonymous access with the given account. Basic, digest
    /// and Passport are turned off in both cases.
    /// </summary>
    public static void ConfigureWebSite(string webSiteAdsiID, AuthenticationType authenticationType, string userName, string password) {
      DirectoryEntry website = null;
      website = new DirectoryEntry(string.Format("IIS://{0}/W3SVC/{1}/Root", Environment.MachineName, webSiteAdsiID));
      IIS6Application iisApplication = new IIS6Application(website);
      if (authenticationType == AuthenticationType.IntegratedWindows) {
        iisApplication.DirectorySecurity_IntegratedWindowsAuthentication = true;
        iisApplication.DirectorySecurity_AnonymousAuthentication = false;
      } else {
        iisApplication.DirectorySecurity_AnonymousAuthentication = true;
        iisApplication.DirectorySecurity_IntegratedWindowsAuthentication = false;
        iisApplication.DirectorySecurity_AnonymousUserName = userName;
        iisApplication.DirectorySecurity_AnonymousUserNamePassword = password;
      }
      iisApplication.DirectorySecurity_BasicAuthentication = false;
      iisApplication.DirectorySecurity_DigestAuthentication = false;
      iisApplication.DirectorySecurity_DotNetPassportAuthentication = false;
    }

    public static string GetIIs6WorkingFolder() {
      string iisFolder = null;
      // On 64-bit Windows the SysWOW64 folder replaces the system directory. For example, a system
      // directory of C:\Windows\system32 gives C:\Windows\system32\inetsrv.
      if (OSInfo.IsWindows64Bit()) {
        iisFolder = OSInfo.GetSysWOW64Folder();
      } else {
        iisFolder = Environment.SystemDirectory;
      }
      return Path.Combine(iisFolder, "inetsrv");
    }

    /// <summary>
    /// Always targets localhost and the Root of the given site.
    /// </summary>
    public static void DeleteVirtualDirectory(string webSiteID, string virtualDirectoryName) {
      DirectoryEntry parentVDir = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/{0}/Root", webSiteID));
      DirectoryEntry vDir = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/{0}/Root/{1}", webSiteID, virtualDirectoryName));
      parentVDir.Children.Remove(vDir);
      // CommitChanges must be called on the parent directory, not on the virtual directory itself.
      parentVDir.CommitChanges(); 
    }

    public static void ConfigureIsapiFilter(string webSiteID, string filterName, string filterPath, string filterDescription) {
      // FiltersEntryTemplate takes the machine name and site id. Each filter is a child of that
      // node, and the node's load-order property lists the filter names.
      string tree = string.Format(FiltersEntryTemplate, System.Environment.MachineName, webSiteID);
      DirectoryEntry root = new DirectoryEntry(tree);

      DirectoryEntry newChild;
      try {
        // If adding the child throws, the filter entry is opened by its own path instead. Its path
        // and description are then overwritten in place.
        newChild = root.Children.Add(filterName, SCHEMA_IIsFilter);
      } catch (Exception ex) {
        newChild = new DirectoryEntry(string.Format(FilterEntryTemplate, System.Environment.MachineName, webSiteID, filterName));
      }

      newChild.Properties[PROPERTY_FilterPath][0] = filterPath;
      newChild.Properties[PROPERTY_FilterDescription][0] = filterDescription;
      newChild.CommitChanges();

      newChild.Close();

      // The load order is a comma-separated list. An empty value becomes just the filter name;
      // otherwise the name is appended unless the list text already contains it. Example: "F1"
      // plus filter "F2" becomes "F1,F2".
      string filterLoadOrder = (string)root.Properties[PROPERTY_FilterLoadOrder][0];
      if (filterLoadOrder != "") {
        if (!filterLoadOrder.Contains(filterName)) {
          root.Properties[PROPERTY_FilterLoadOrder][0] = filterLoadOrder + "," + filterName;
        }
      } else {
        root.Properties[PROPERTY_FilterLoadOrder][0] = filterName;
      }
      root.CommitChanges();
      root.Close();
    }

    /// <summary>
    /// Walks the comma-separated load order, skipping empty names, and opens each listed filter. It
    /// returns true at the first filter whose FilterPath file name (the text after the last
    /// backslash) equals CASIsapi.dll, ignoring case. An empty load order or no match gives false.
    /// </summary>
    public static bool DoesIsapiFilterExist(string webSiteID, string filterPath, string aswsFilterName) {
      string tree = string.Format(FiltersEntryTemplate, System.Environment.MachineName, webSiteID);
      DirectoryEntry root = new DirectoryEntry(tree);

      string filterLoadOrder = (string)root.Properties[PROPERTY_FilterLoadOrder][0];
      if (filterLoadOrder != string.Empty) {
        string[] filterNames = filterLoadOrder.Split(new string[]{","}, StringSplitOptions.None);
        DirectoryEntry newChild = null;
        string currFilterPath = "";
        string nameFromFilterPath = "";
        foreach (string filterName in filterNames) {
          if (filterName != "") {
            newChild = new DirectoryEntry(string.Format(FilterEntryTemplate, Environment.MachineName, webSiteID, filterName));
            currFilterPath = (string)newChild.Properties[PROPERTY_FilterPath][0];
            nameFromFilterPath = currFilterPath.Substring(currFilterPath.LastIndexOf("\\") + 1);
            if (string.Compare("CASIsapi.dll", nameFromFilterPath, true) == 0) {
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Scans WebSvcExtRestrictionList for the first entry that contains the runtime's
    /// Framework\vX.Y.Z\aspnet_isapi.dll fragment after its first character. That first match
    /// decides: only a leading "1" counts as allowed. No matching entry gives false.
    /// </summary>
    public static bool IsAspNetExtensionAllowed {
      get {
        DirectoryEntry entryW3SVC = new DirectoryEntry(string.Format("IIS://{0}/W3SVC", System.Environment.MachineName));
        PropertyValueCollection propWebSvcExtRestrictionList = entryW3SVC.Properties["WebSvcExtRestrictionList"];

        string listItem = "";
        for (int i = 0; i < propWebSvcExtRestrictionList.Count; i++) {
          listItem = propWebSvcExtRestrictionList[i].ToString();
          if (listItem.IndexOf(DotNetInfo.FrameworkVersionAspnetIsapiDll) > 0) {
            return string.Compare(listItem.Substring(0, 1), "1", true) == 0;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Same search as IsAspNetExtensionAllowed, but the leading flag is ignored, so a disallowed
    /// entry still counts as existing.
    /// </summary>
    public static bool DoesAspNetExtensionExist {
      get {
        DirectoryEntry ew3svc = new DirectoryEntry(string.Format("IIS://{0}/W3SVC", Environment.MachineName));
        PropertyValueCollection propWebSvcExtRestrictionList = ew3svc.Properties["WebSvcExtRestrictionList"];

        string listItem = "";
        for (int i = 0; i < propWebSvcExtRestrictionList.Count; i++) {
          listItem = propWebSvcExtRestrictionList[i].ToString();
          if (listItem.IndexOf(DotNetInfo.FrameworkVersionAspnetIsapiDll) > 0) {
            return true;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Each matching entry whose leading flag is "0" is rewritten to start with "1", keeping the
    /// rest of its text, and the W3SVC entry is committed. Entries that are already allowed, or
    /// absent, leave the list unchanged.
    /// </summary>
    public static void AllowAspNetWebServiceExtension() {
      DirectoryEntry ew3svc = new DirectoryEntry(string.Format("IIS://{0}/W3SVC", Environment.MachineName));
      PropertyValueCollection propWebSvcExtRestrictionList = ew3svc.Properties["WebSvcExtRestrictionList"];
      string listItem = "";
      for (int i = 0; i < propWebSvcExtRestrictionList.Count; i++) {
        listItem = propWebSvcExtRestrictionList[i].ToString();
        if (listItem.IndexOf(DotNetInfo.FrameworkVersionAspnetIsapiDll) > 0 && string.Compare(listItem.Substring(0, 1), "0", true) == 0) {
          propWebSvcExtRestrictionList[i] = "1" + listItem.Substring(1);
          ew3svc.CommitChanges();
          ew3svc.Close();
        }
      }
    }

    #region Wow64Support
    /// <summary>
    /// Reads Enable32BitAppOnWin64 from the AppPools node on localhost, not from a single pool.
    /// </summary>
    public static bool IsWow64Enabled() {
      using (DirectoryEntry eDefaultPool = new DirectoryEntry(@"IIS://localhost/W3SVC/AppPools")) {
        return (bool)eDefaultPool.Properties["Enable32BitAppOnWin64"].Value;
      }
    }

    public static void SetWow64(bool value) {
      using (DirectoryEntry eDefaultPool = new DirectoryEntry(@"IIS://localhost/W3SVC/AppPools")) {
        object[] propValue = new object[] { value };
        // Set through InvokeSet on the same AppPools node; the CommitChanges call that follows
        // persists it.
        eDefaultPool.InvokeSet("Enable32BitAppOnWin64", propValue);
        eDefaultPool.CommitChanges();
        eDefaultPool.Close();
      }
    }

    #endregion Wow64Support
  }

}
