using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuateTo.Resources;
using AlnoLix.Global;
using AlnoLix.Resource;
using AlnoLix.Tree;

namespace AlnoLix.Controls {
  /// <summary>
  /// Data Source settings 
  /// </summary>
  internal class DataSourceSettings : IDataSourceSettings {
    #region Variables
    Guid m_ID;
    String m_Name = String.Empty;
    ArrayList m_DataSourceStore = new ArrayList();

    String m_ImportID = String.Empty;
    String m_ImportName = String.Empty;

    Reporting m_Reporting;
    ReportingRole m_InheritedRole;
    ReportingRole m_ReportingRole;
    AuthorizationObject m_AuthorizationObject;
    bool m_Inherit;
    bool _filter;

    /// <summary>
    /// When filtering is on, data sources whose provider ID is in this list are left out of every
    /// settings list built here.
    /// </summary>
    private static Guid[] unsupportedDSTypes = { new Guid("1B0DA7A7-EA1C-44DE-A252-692116F88DE1"), new Guid("69B28FB4-5895-42DF-A0CE-3647EA8FC6C7") };

    #endregion

    #region Constructor
    /// <summary>
    /// Data source settings for a reporting role
    /// </summary>
    /// <param name="oReporting">The Reporting Object</param>
    /// <param name="oReportingRole">The Reporting Role Object</param>
    internal DataSourceSettings(Reporting oReporting, ReportingRole oReportingRole, bool filter) {
      // Both arguments are required, because initialization reads the project and the role at
      // once.
      if (oReporting == null) {
        throw new ArgumentNullException("oReporting");
      }
      if (oReportingRole == null) {
        throw new ArgumentNullException("oReportingRole");
      }

      m_Reporting = oReporting;
      m_ReportingRole = oReportingRole;
      _filter = filter;
      m_ID = oReportingRole.ID;
      m_Name = oReportingRole.Name;

      // This must run after the fields above are set, because it resolves settings from the role
      // and ID.
      InitializeObject();
    }

    /// <summary>
    /// Data source settings for a authorization object
    /// </summary>
    /// <param name="oReporting">The Reporting Object</param>
    /// <param name="oAuthorizationObject">The Authorization object </param>
    internal DataSourceSettings(Reporting oReporting, AuthorizationObject oAuthorizationObject, bool filter) {
      if (oReporting == null) {
        throw new ArgumentNullException("oReporting");
      }
      if (oAuthorizationObject == null) {
        throw new ArgumentNullException("oAuthorizationObject");
      }

      m_Reporting = oReporting;
      m_AuthorizationObject = oAuthorizationObject;
      _filter = filter;
      m_ID = oAuthorizationObject.ID;
      m_Name = m_AuthorizationObject.Name;

      InitializeObject();
    }

    /// <summary>
    /// Data source settings for the default
    /// </summary>
    /// <param name="oReporting"></param>
    internal DataSourceSettings(Reporting oReporting, bool filter) {
      if (oReporting == null) {
        throw new ArgumentNullException("oReporting");
      }

      m_Reporting = oReporting;
      _filter = filter;
      // The default entry has no owning role or user, so it takes the null object ID.
      m_ID = new Guid(DWCoreDefinition.NullObjectID);
      m_Name = StringResource.Singleton.GetString("ManageDBAlias_Default"); // 'Default'

      // The default path never looks for a role or an inherited role. It collects only the default
      // settings of each data source.
      InitializeDefaultObject();
    }

    #endregion


    #region Properties

    /// <summary>
    /// Gets the Reporting object
    /// </summary>
    private Reporting Reporting {
      get { return m_Reporting; }
    }

    /// <summary>
    /// Gets the ID of the AuthorizationObject/ReportingRole.
    /// </summary>
    public Guid ID {
      get { return m_ID; }
    }

    /// <summary>
    /// Gets the name of the Authorization.
    /// </summary>
    public String AuthorizationObjectName {
      get { return m_Name; }
    }

    /// <summary>
    /// Gets the ReportingRole
    /// </summary>
    public ReportingRole ReportingRole {
      get { return m_ReportingRole; }
    }

    /// <summary>
    /// Gets the Authorization Object
    /// </summary>
    public AuthorizationObject AuthorizationObject {
      get { return m_AuthorizationObject; }
    }

    /// <summary>
    /// Gets the data source settings
    /// </summary>
    public ArrayList DataSourceSettingsStore {
      get { return m_DataSourceStore; }
    }

    /// <summary>
    /// imports the setting id.
    /// </summary>
    public String ImportID {
      get { return m_ImportID; }
      set { m_ImportID = value; }
    }

    /// <summary>
    /// Imports the setting name.
    /// </summary>
    public String ImportName {
      get { return m_ImportName; }
      set { m_ImportName = value; }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Activates the fast load.
    /// </summary>
    private void ActivateFastLoad() {
      var fastLoad = Reporting.Root().ActivateFastLoad();

      if (fastLoad != null) {
        var classesToLoad = new[] {
            ProjectDataSource.ObjectName(),
            ProjectDataSourceSetting.ObjectName(),
            ReportingPreferredRole.ObjectName(),
            DatabaseProviderAuthentication.ObjectName()
        };
        // This preloads the listed object classes in one batch. If the root returns no fast-load
        // object, nothing is preloaded.
        fastLoad.Load(true, classesToLoad);
      }
    }

    /// <summary>
    /// Deactivate fast load
    /// </summary>
    private void DeactivateFastLoad() {
      Reporting.Root().DeactivateFastLoad();
    }

    /// <summary>
    /// Initializes the object.
    /// </summary>
    private void InitializeObject() {
      // The inherited role must be resolved before the loop, because the settings lookup falls
      // back to it.
      try {
        // Get the inherited role.
        GetInheritedRole();

        // Load objects and work with the datastructure
        Reporting.Project.ProjectDataSources.ForceRefresh();

        // For each datasource select relevant datasource setting
        foreach (ProjectDataSource oDataSource in SupportedDataSources()) {
          // Data sources with no aliases are skipped, so the store can hold fewer entries than
          // there are data sources.
          if (oDataSource.ProjectAliass != null && oDataSource.ProjectAliass.Count > 0) {
            if (m_AuthorizationObject != null) {
              // m_Inherit is set by GetDataSourceSetting while this argument list is evaluated.
              // Because that call comes before m_Inherit in the list, each entry gets the flag
              // from its own lookup.
              m_DataSourceStore.Add(new DataSourceSetting(m_AuthorizationObject, GetDataSourceSetting(oDataSource), m_Inherit, m_InheritedRole));
            }
            else if (m_ReportingRole != null) {
              m_DataSourceStore.Add(new DataSourceSetting(m_ReportingRole, GetDataSourceSetting(oDataSource), m_Inherit, m_InheritedRole));
            }
          }
        }
      }
      catch (Exception ex) {
        throw ex;
      }
    }

    /// <summary>
    /// Initializes the default object.
    /// </summary>
    private void InitializeDefaultObject() {
      bool blnDefaultExists = false;

      try {
        // Load objects and work with the datastructure
        Reporting.Project.ProjectDataSources.ForceRefresh();

        // For each datasource select relevant datasource setting
        foreach (ProjectDataSource oDataSource in SupportedDataSources()) {
          // Find settings for the datasource
          if (oDataSource.ProjectAliass != null && oDataSource.ProjectAliass.Count > 0) {
            // This flag is reset for each data source, so only that source's own settings decide
            // whether a default is created.
            blnDefaultExists = false;

            foreach (ProjectDataSourceSetting oDataSourceSetting in oDataSource.ProjectDataSourceSettings) {
              if (oDataSourceSetting.IsDefault) {
                // A default setting that fails to wrap still counts as present. Nothing is stored
                // for it, and no new default is added.
                try {
                  DataSourceSetting setting = new DataSourceSetting(m_ID, oDataSourceSetting);
                  m_DataSourceStore.Add(setting);
                }
                catch (NullReferenceException) {
                  // This is because object is no longer loaded.
                  // There are problems with the dataset which is returned from "SelectProjectDataSourceSettings"
                  // see DataSourceSetting constructor. param is null or param.ProjectAlias is null
                }

                blnDefaultExists = true;
                // Only the first default setting of each data source is used.
                break;
              }
            }
            if (!blnDefaultExists) {
              // When a data source has no default, one is created and checked in, so each
              // qualifying data source ends up with exactly one default entry.
              ProjectDataSourceSetting oDataSourceSetting = oDataSource.ProjectDataSourceSettings.Add();
              oDataSourceSetting.Checkin(true);
              m_DataSourceStore.Add(new DataSourceSetting(m_ID, oDataSourceSetting));
            }
          }
        }
      }
      catch (Exception ex) {
        throw ex;
      }
    }

    /// <summary>
    /// Gets the inherited role.
    /// </summary>
    private void GetInheritedRole() {
      m_InheritedRole = null;

      if (m_AuthorizationObject != null) {
        // The first preferred role that matches the authorization object wins. A reporting-role
        // instance never has an inherited role.
        foreach (ReportingPreferredRole oPreferredRole in Reporting.ReportingPreferredRoles) {
          if (oPreferredRole.AuthorizationObjectID == m_AuthorizationObject.ID) {
            m_InheritedRole = oPreferredRole.ReportingRole;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Gets the data source settings.
    /// </summary>
    /// <param name="oDataSource">The Datasource</param>
    private ProjectDataSourceSetting GetDataSourceSetting(ProjectDataSource oDataSource) {
      // Lookup order is: the user's own setting, then the role's own setting, then the inherited
      // role's setting, then the data source default. Only the first two set m_Inherit to false.
      ProjectDataSourceSetting oSelectedProjectDataSourceSetting = null;
      ProjectDataSourceSetting oInheritedProjectDataSourceSetting = null;

      try {
        if (oDataSource.ProjectDataSourceSettings != null) {

          // First check if there is a specific DataSetting, either for my DwUser or for my DwRole
          if (m_AuthorizationObject != null) {
            var selectionFilter = new SelectionFilters();
            selectionFilter.Add(ProjectDataSourceSetting.Property_IDRoleOrAuthorization, CompareLogic.Equal, m_AuthorizationObject.ID);
            var projectDataSourceSettings = oDataSource.SelectProjectDataSourceSettings(selectionFilter);
            if (projectDataSourceSettings.Count > 0) {
              // When several settings match the same ID, only the first returned is used.
              oSelectedProjectDataSourceSetting = projectDataSourceSettings[0];
              if (oSelectedProjectDataSourceSetting != null) {
                m_Inherit = false;
                return oSelectedProjectDataSourceSetting;
              }
            }
          }
          if (m_ReportingRole != null) {
            var selectionFilter = new SelectionFilters();
            selectionFilter.Add(ProjectDataSourceSetting.Property_IDRoleOrAuthorization, CompareLogic.Equal, m_ReportingRole.ID);
            var projectDataSourceSettings = oDataSource.SelectProjectDataSourceSettings(selectionFilter);
            if (projectDataSourceSettings.Count > 0) {
              oSelectedProjectDataSourceSetting = projectDataSourceSettings[0];
              if (oSelectedProjectDataSourceSetting != null) {
                m_Inherit = false;
                return oSelectedProjectDataSourceSetting;
              }
            }
          }

          // If there was no specific selected DataSetting, then check if there is an inherited DataSetting
          if (m_InheritedRole != null) {
            var selectionFilter = new SelectionFilters();
            selectionFilter.Add(ProjectDataSourceSetting.Property_IDRoleOrAuthorization, CompareLogic.Equal, m_InheritedRole.ID);
            var projectDataSourceSettings = oDataSource.SelectProjectDataSourceSettings(selectionFilter);
            if (projectDataSourceSettings.Count > 0) {
              oInheritedProjectDataSourceSetting = projectDataSourceSettings[0];
              if (oInheritedProjectDataSourceSetting != null) {
                m_Inherit = true;
                return oInheritedProjectDataSourceSetting;
              }
            }
          }

          // However, if no valid inherited DataSource, then take the default DataSetting defined directly under DataSource
          foreach (ProjectDataSourceSetting oDataSourceSetting in oDataSource.ProjectDataSourceSettings) {
            oSelectedProjectDataSourceSetting = null;
            if (oDataSourceSetting.IsDefault) {
              m_Inherit = true;
              return oDataSourceSetting;
            }
          }
        }
      }
      catch (Exception ex) {
        throw ex;
      }
      return null;
    }

    private ProjectDataSourceSetting GetDataSourceSetting1(ProjectDataSource oDataSource) {
      ProjectDataSourceSetting oSelectedProjectDataSourceSetting = null;
      ProjectDataSourceSetting oInheritedProjectDataSourceSetting = null;
      ProjectDataSourceSetting oDefault = null;

      try {
        if (oDataSource.ProjectDataSourceSettings != null) {
          // Loop through all settings.
          foreach (ProjectDataSourceSetting item in oDataSource.ProjectDataSourceSettings) {
            oSelectedProjectDataSourceSetting = null;
            if (m_AuthorizationObject != null && item.AuthorizationObject == m_AuthorizationObject) {
              // Specific for AuthorizationObject
              // The settings are related to my DwUser
              oSelectedProjectDataSourceSetting = item;
              break;
            }
            if (m_ReportingRole != null && item.ReportingRole == m_ReportingRole) {
              // Specific for reportingRole
              // The settings are related to my DwRole
              oSelectedProjectDataSourceSetting = item;
              break;
            }
            if (m_InheritedRole != null && item.ReportingRole == m_InheritedRole) {
              // The settings are related to a role which "my DwUser" has.
              oInheritedProjectDataSourceSetting = item;
              // but still search for userLevel or userlevel

            }
            if (item.IsDefault) {
              // No direct roles or users.
              // Default for the project.
              oDefault = item;
            }
          }
          if (oSelectedProjectDataSourceSetting != null) {
            // Promary: UserLevel (No inherit)
            m_Inherit = false;
            return oSelectedProjectDataSourceSetting;
          }
          else if (oInheritedProjectDataSourceSetting != null) {
            // Secondary
            m_Inherit = true;
            return oInheritedProjectDataSourceSetting;
          }
          else if (oDefault != null) {
            // Last
            m_Inherit = true;
            return oDefault;
          }
        }
      }
      catch (Exception ex) {
        throw ex;
      }
      // Big error has been encountered, no datasetting for datasource.
      // Data structure is broken.
      return null;
    }

    /// <summary>
    /// With filtering off, every project data source is returned.
    /// </summary>
    private IEnumerable<ProjectDataSource> SupportedDataSources() {
      if (_filter) {
        return Reporting.Project.ProjectDataSources.Cast<ProjectDataSource>().Where(ds => !unsupportedDSTypes.Contains(ds.DatabaseProviderID));
      }
      return Reporting.Project.ProjectDataSources.Cast<ProjectDataSource>();
    }
    #endregion
  }
}
