/*
 * Prepares a reporting repository with the objects a reporting catalog needs, creating each one
 * only when it is not already found. Initialize picks a branch by reporting type. The
 * ApplicationStudio branch creates a default language, five project variables, a string hierarchy,
 * six global reporting settings that point at those variables, three root folders and two book
 * folders; the OfficePlus branch creates only the language and three root folders. The language is
 * created first and kept in a field, because the variable value, the folders and their shared
 * strings all use it. Each check-in passes the throwException flag given to Initialize.
 */
using System;
using AlnoLix.Tools;
using IN = Dorveren.EAI.AppServer;
using ZalneZa.Common.Application;
using Dorveren.Server.StudioFileSystemAPI.Repository;
using AlnoLix.ServerAPI.Database;
using Backend = ZalneZa.Common.Connection;

namespace AlnoLix.Tree
{
    //-------------------------------------------------------------------
    /// <summary>
    /// This class creates the nessecary objects in a repository for the reporting framework.
    /// </summary>
    public class ReportCatalogInit
    {
        /// <summary>
        /// Bundles what a folder creator needs: UniqueName becomes the stored name, Name and
        /// Description become localized shared strings, and Type is the folder type used both to
        /// find an existing folder and to create a new one.
        /// </summary>
        private class ObjectDescriptor<T> where T : struct
        {
            public string UniqueName { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public T Type { get; set; }
        }

        //-------------------------------------------------------------------
        #region private data fields

        private Reporting m_Reporting;
        /// <summary>
        /// Passed to each Checkin call made here; it is reset at the start of every Initialize
        /// call.
        /// </summary>
        private bool m_thowException = false;
        /// <summary>
        /// Must be set before any folder or shared string is created, since CreateOrGetRootFolder
        /// and CreateSharedString read it.
        /// </summary>
        private ProjectLanguage m_langDefault;

        private ProjectVariable m_varCurrentLanguage;
        private ProjectVariable m_varCurrentUser;
        private ProjectVariable m_varCurrentGroup;
        private ProjectVariable m_varCurrentRole;
        private ProjectVariable m_varSystemUser;

        /// <summary>
        /// These names are looked up with ContainsName, so a variable with one of these names
        /// already in the project is reused as found, whatever its persistency.
        /// </summary>
        private const string CURRENT_LANGUAGE = "_CurrentLanguage";
        private const string CURRENT_USER = "_CurrentUser";
        private const string CURRENT_GROUP = "_CurrentGroup";
        private const string CURRENT_ROLE = "_CurrentRole";
        private const string SYSTEM_USER = "_SystemUser";

        private const string STRING_HIERARCHY = "Olap Meta Data";
        private const string STRING_HIERARCHY_DESCRIPTION = "Contains the Olap meta data";

        // Additional Guid for Reporting Settings
        private readonly Guid ID_SETTING_REPORTING_LANGUAGEVARIABLE = new Guid("A68ED567-5B59-4B32-95CE-39ECE42DD0E9");
        /// <summary>
        /// Keys of reporting settings; each is looked up in Root().Settings when its global entry
        /// is created, and the entry stores the upper-case ID of the matching variable, except the
        /// default user name setting, which stores a user name.
        /// </summary>
        private readonly Guid ID_SETTING_REPORTING_DEFAULTUSERNAME = new Guid("D379F3D0-4BEB-43CA-A146-F9052E6B9B19");
        private readonly Guid ID_SETTING_REPORTING_USERVARIABLE = new Guid("F6F2CE5C-8C42-4ECB-A5D1-C91496C96FA3");
        private readonly Guid ID_SETTING_REPORTING_GROUPVARIABLE = new Guid("18F2CC96-D3F9-4853-BC6B-7F84B6F16209");
        private readonly Guid ID_SETTING_REPORTING_ROLEVARIABLE = new Guid("02B59268-94EB-4815-BC82-C63D98A0E93E");
        private readonly Guid ID_SETTING_REPORTING_SYSTEMUSERVARIABLE = new Guid("141225A3-538F-4F50-89CE-7A0BD2EA6C03");
        #endregion

        //-------------------------------------------------------------------
        #region public init method

        public bool Initialize(Reporting reportCatalog, bool throwException)
        {
            bool inited = false;

            // Kept in fields because every helper below reads them instead of taking them as
            // parameters.
            m_Reporting = reportCatalog;
            m_thowException = throwException;

            if (m_Reporting != null && m_Reporting.IsValid)
            {
                // Only this branch sets inited, so Initialize returns true for ApplicationStudio
                // catalogs and false for OfficePlus ones, even after their objects were created.
                if (m_Reporting.TypeEnum == EReportingType.ApplicationStudio)
                {
                    Project prj = m_Reporting.Project;

                    // The language must exist before the next steps: the global variable value
                    // uses its Value, and every folder's shared strings use it.
                    m_langDefault = CreateOrGetDefaultLanguage(prj, System.Threading.Thread.CurrentThread.CurrentUICulture);
                    // The current language variable is created with persistency 1; the user,
                    // group, role and system user variables are created with 0.
                    m_varCurrentLanguage = CreateOrGetVariable(prj, CURRENT_LANGUAGE, 1);
                    // This only fills the role-free value when none exists; an existing value is
                    // not overwritten with the current UI language.
                    CreateOrGetVariableGlobalValue(m_varCurrentLanguage, m_langDefault.Value);
                    m_varCurrentUser = CreateOrGetVariable(prj, CURRENT_USER, 0);
                    m_varCurrentGroup = CreateOrGetVariable(prj, CURRENT_GROUP, 0);
                    m_varCurrentRole = CreateOrGetVariable(prj, CURRENT_ROLE, 0);
                    m_varSystemUser = CreateOrGetVariable(prj, SYSTEM_USER, 0);

                    CreateOrGetStringHierarchy(prj, STRING_HIERARCHY, STRING_HIERARCHY_DESCRIPTION);


                    // Must run after the variables exist, because each setting stores the
                    // upper-case text of a variable ID.
                    CreateOrGetGlobalSetting(
                        ID_SETTING_REPORTING_LANGUAGEVARIABLE,
                        m_varCurrentLanguage.ID.ToString().ToUpper());
                    // The default user name comes from the root context's user at the time
                    // Initialize runs, and it is kept once stored.
                    CreateOrGetGlobalSetting(
                        ID_SETTING_REPORTING_DEFAULTUSERNAME,
                        prj.Root().User().Name);
                    CreateOrGetGlobalSetting(
                        ID_SETTING_REPORTING_USERVARIABLE,
                        m_varCurrentUser.ID.ToString().ToUpper());
                    CreateOrGetGlobalSetting(
                        ID_SETTING_REPORTING_GROUPVARIABLE,
                        m_varCurrentGroup.ID.ToString().ToUpper());
                    CreateOrGetGlobalSetting(
                        ID_SETTING_REPORTING_ROLEVARIABLE,
                        m_varCurrentRole.ID.ToString().ToUpper());
                    CreateOrGetGlobalSetting(
                        ID_SETTING_REPORTING_SYSTEMUSERVARIABLE,
                        m_varSystemUser.ID.ToString().ToUpper());

                    // Folders are matched by type only, so an existing StandardFolder with any
                    // name counts as the Reports folder and no second one is made.
                    CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType> { UniqueName = "Reports", Name = "Reports", Description = "Reports folder", Type = EReportingFolderType.StandardFolder });
                    CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType> { UniqueName = "Styles", Name = "Style Sheets", Description = "Style Sheets folder", Type = EReportingFolderType.StyleReportFolder });
                    CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType> { UniqueName = "Templates", Name = "Report Templates", Description = "Report Templates folder", Type = EReportingFolderType.TemplateFolder });

                    // Book folders are matched the same way, by book folder type.
                    CreateOrGetBookFolder(new ObjectDescriptor<EReportingBookFolderType> { UniqueName = "ReportBooks", Name = "Report Books", Description = "Report Books folder", Type = EReportingBookFolderType.Standard });
                    CreateOrGetBookFolder(new ObjectDescriptor<EReportingBookFolderType> { UniqueName = "InternalBooks", Name = "Internal Books", Description = "Internal Books folder", Type = EReportingBookFolderType.ScheduleBound });
                    inited = true;

                }
                else if (m_Reporting.TypeEnum == EReportingType.OfficePlus)
                {
                    Project prj = m_Reporting.Project;

                    m_langDefault = CreateOrGetDefaultLanguage(prj, System.Threading.Thread.CurrentThread.CurrentUICulture);

                    // Uses the same TemplateFolder type and "Templates" unique name as the
                    // ApplicationStudio branch, but a different display name.
                    CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType> { UniqueName = "GlobalReports", Name = "Global Reports", Description = "Global reports folder", Type = EReportingFolderType.StandardFolder });
                    CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType> { UniqueName = "LocalReports", Name = "Local Reports", Description = "Local reports folder", Type = EReportingFolderType.PlainLocalFolder });
                    CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType> { UniqueName = "Templates", Name = "Templates", Description = "Templates folder", Type = EReportingFolderType.TemplateFolder });
                }
            }

            return inited;
        }
        #endregion

        //-------------------------------------------------------------------
        #region - create or init method

        private ProjectVariable CreateOrGetVariable(Project prj, string name, int persistency)
        {
            ProjectVariable prjVariable = null;

            // try to find element in collection
            if (!prj.ProjectVariables.ContainsName(name))
            {
                // A missing variable is added, named and checked in here; an existing one is
                // returned unchanged, with its persistency left as found.
                prjVariable = prj.ProjectVariables.Add();
                prjVariable.Name = name;
                prjVariable.Persistency = persistency;
                prjVariable.Checkin(m_thowException);
            }
            else
            {
                prjVariable = prj.ProjectVariables[name];
            }

            // return created object
            return prjVariable;
        }

        private ProjectVariableRoleValue CreateOrGetVariableGlobalValue(ProjectVariable variable, string content)
        {
            ProjectVariableRoleValue prjVarRoleValue = null;

            if (variable != null)
            {
                SelectionFilters selFilters = new SelectionFilters();
                // Together the two filters select the value of this variable that is bound to no
                // role; a role-specific value does not count.
                selFilters.Add(new SelectionFilter("IDProjectVariable", CompareLogic.Equal, variable.ID));
                selFilters.Add(new SelectionFilter("IDRole", CompareLogic.Equal, null));
                ProjectVariableRoleValues prjVarRoleValues = variable.SelectProjectVariableRoleValues(selFilters);

                if (prjVarRoleValues.Count > 0)
                {
                    // When several role-free values match, the first one is taken.
                    prjVarRoleValue = prjVarRoleValues[0];
                }
                else
                {
                    // Created only when no role-free value exists, so content is applied only on
                    // first creation.
                    prjVarRoleValue = variable.ProjectVariableRoleValues.Add();
                    prjVarRoleValue.Content = content;
                    prjVarRoleValue.Checkin(m_thowException);
                }
            }

            // return created object
            return prjVarRoleValue;
        }

        private ProjectLanguage CreateOrGetDefaultLanguage(Project prj, System.Globalization.CultureInfo culture)
        {
            System.Globalization.CultureInfo useCulture = culture;
            // Example: with the UI culture de-DE, the parent de is used, so all German regional
            // cultures share one language matched on "German" or "de".
            if (useCulture.Parent != System.Globalization.CultureInfo.InvariantCulture)
            {
                useCulture = culture.Parent;
            }

            ProjectLanguage prjLanguage = null;

            // read languages from repository
            prj.ProjectLanguages.Refresh();

            // try to find element in collection
            bool found = false;
            // The list was refreshed just before this loop, so languages stored since the last
            // load are seen; a match on either the English name or the culture name is enough, and
            // the first match wins.
            for (int i = 0; i < prj.ProjectLanguages.Count; i++)
            {
                ProjectLanguage language = prj.ProjectLanguages[i];
                if ((language.Name == useCulture.EnglishName) || (language.Culture == useCulture.Name))
                {
                    prjLanguage = language;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // A new language takes its name, description, culture code and value from the
                // culture; Value, the display name, becomes the global value of the current
                // language variable.
                prjLanguage = prj.ProjectLanguages.Add();
                prjLanguage.Name = useCulture.EnglishName;
                prjLanguage.Description = useCulture.NativeName;
                prjLanguage.Culture = useCulture.Name;
                prjLanguage.Value = useCulture.DisplayName;
                prjLanguage.Checkin(m_thowException);
            }

            // return created object
            return prjLanguage;
        }

        private ProjectStringHierarchy CreateOrGetStringHierarchy(Project prj, string name, string description)
        {
            ProjectStringHierarchy prjVariable = null;

            // try to find element in collection
            if (!prj.ProjectStringHierarchys.ContainsName(name))
            {
                // The hierarchy is found by name only; an existing one keeps its description.
                prjVariable = prj.ProjectStringHierarchys.Add();
                prjVariable.Name = name;
                prjVariable.Description = description;
                prjVariable.Checkin(m_thowException);
            }
            else
            {
                prjVariable = prj.ProjectStringHierarchys[name];
            }

            // return created object
            return prjVariable;
        }

        private ReportingUserSetting CreateOrGetGlobalSetting(Guid idSetting, string value)
        {
            ReportingUserSetting rptUserSetting = null;

            // Refreshed so that settings stored since the last load are found; a matching entry
            // must have this setting ID and an empty authorization object ID, so per-user or
            // per-role entries for the same setting are passed over.
            m_Reporting.ReportingUserSettings.Refresh();
            for (int i = 0; i < m_Reporting.ReportingUserSettings.Count; i++)
            {
                ReportingUserSetting userSetting = m_Reporting.ReportingUserSettings[i];
                if ((userSetting.SettingID == idSetting) && (userSetting.AuthorizationObjectID == Guid.Empty))
                {
                    rptUserSetting = userSetting;
                    break;
                }
            }

            if (rptUserSetting == null)
            {
                rptUserSetting = m_Reporting.ReportingUserSettings.Add();
                // The setting definition comes from the root's settings by ID, and the
                // authorization object is cleared, which makes this the entry that later calls
                // will find.
                rptUserSetting.Setting = m_Reporting.Root().Settings[idSetting];
                rptUserSetting.AuthorizationObject = null;
                // The value is written only on creation; an existing entry keeps its value even if
                // the variable ID or user name differs now.
                rptUserSetting.Value = value;
                rptUserSetting.Checkin(m_thowException);
            }

            // return created object
            return rptUserSetting;
        }

        private ReportingFolder CreateOrGetRootFolder(ObjectDescriptor<EReportingFolderType> descriptor)
        {
            ReportingFolder folder = null;

            // The folder collection is scanned without a refresh, unlike the settings and the
            // languages.
            foreach (ReportingFolder rptFolder in m_Reporting.ReportingFolders)
            {
                if (rptFolder.ReportingFolderTypeEnum == descriptor.Type)
                {
                    folder = rptFolder;
                    break;
                }
            }

            if (folder == null)
            {
                // The type's Id() selects the kind of folder to add; Name gets the fixed unique
                // name, while the visible name and description go into two new shared strings in
                // the default language.
                folder = m_Reporting.ReportingFolders.Add(descriptor.Type.Id());
                folder.Name = descriptor.UniqueName;
                folder.ProjectLanguage = m_langDefault;
                folder.ProjectNameSharedString = CreateSharedString("FolderName", EProjectSharedStringType.Foldername, descriptor.Name);
                folder.ProjectDescSharedString = CreateSharedString("FolderDescription", EProjectSharedStringType.ObjectDescription, descriptor.Description);
                folder.Description = descriptor.Description;
                folder.IsAdhoc = false;
                folder.IsListDependent = false;
                folder.IsPrivate = false;
                // Only style sheet folders are flagged as templates; folders of type
                // TemplateFolder get false.
                folder.IsTemplate = (descriptor.Type == EReportingFolderType.StyleReportFolder);
                folder.Checkin(m_thowException);
            }

            // return created object
            return folder;
        }

        private ReportingBookFolder CreateOrGetBookFolder(ObjectDescriptor<EReportingBookFolderType> descriptor)
        {
            ReportingBookFolder folder = null;

            foreach (ReportingBookFolder rptFolder in m_Reporting.ReportingBookFolders)
            {
                if (rptFolder.ReportingBookFolderTypeEnum == descriptor.Type)
                {
                    folder = rptFolder;
                    break;
                }
            }

            if (folder == null)
            {
                // Book folders get shared strings like root folders do, but no ProjectLanguage and
                // none of the flags.
                folder = m_Reporting.ReportingBookFolders.Add(descriptor.Type.Id());
                folder.Name = descriptor.UniqueName;
                folder.ProjectNameSharedString = CreateSharedString("BookFolderName", EProjectSharedStringType.BookFolderName, descriptor.Name);
                folder.ProjectDescSharedString = CreateSharedString("BookFolderDescription", EProjectSharedStringType.ObjectDescription, descriptor.Description);
                folder.Description = descriptor.Description;
                folder.Checkin(m_thowException);
            }

            // return created object
            return folder;
        }

        // use default language for simplicity
        private ProjectSharedString CreateSharedString(string name, EProjectSharedStringType type, string text)
        {
            // Each call adds a new shared string without looking for an existing one; it runs only
            // when a folder is created, so repeated Initialize calls add no more strings.
            ProjectSharedString sharedString = m_Reporting.Project.ProjectSharedStrings.Add(type.Id());
            sharedString.Name = name;
            sharedString.CreatorLanguage = m_langDefault;
            // The string is checked in before its value is added, and the value uses the same
            // default language as the string's creator language, so each string gets exactly one
            // text.
            sharedString.Checkin(m_thowException);

            ProjectSharedStringValue sharedStringValue = sharedString.ProjectSharedStringValues.Add();
            sharedStringValue.ProjectLanguage = m_langDefault;
            sharedStringValue.Content = text;
            sharedStringValue.Checkin(m_thowException);

            return sharedString;
        }
        #endregion
    }
}
