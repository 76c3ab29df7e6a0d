/*
 * Sets up the predefined objects that a Reporting catalog needs, reusing matching objects already
 * present and creating only the missing ones, so that repeated calls do not duplicate variables,
 * settings or folders. Initialize branches on the reporting type. ApplicationStudio gets a default
 * language, five project variables (with a global value for the language variable), a string
 * hierarchy, six global settings that point at those variables, three root folders and two book
 * folders. OfficePlus gets only the default language and three root folders. Initialize stores
 * m_Reporting, m_thowException and m_langDefault in fields that the helpers read, so the default
 * language must be resolved before any folder or shared string is created.
 */
using System;
using System.Globalization;
using System.Threading;
using AlnoLix.Tree;
using AlnoLix.LogAPI;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class used to initialized the object structure of a new Reporting object
	/// </summary>
	public class ReportCatalogInit
	{
		/// <summary>
		/// Carries what a folder helper needs to create a folder: UniqueName becomes the folder's
		/// Name, Name and Description fill its shared strings, and Type is both the match key and
		/// the folder kind; the struct constraint lets the folder-type enums be used here.
		/// </summary>
		private class ObjectDescriptor<T>
			where T : struct
		{
			public string UniqueName { get; set; }
			public string Name { get; set; }
			public string Description { get; set; }
			public T Type { get; set; }
		}

		/// <summary>
		/// Variable names checked with ContainsName; an existing variable is reused only when its
		/// name matches one of these exactly.
		/// </summary>
		private const string CURRENT_LANGUAGE = "_CurrentLanguage";
		private const string CURRENT_USER = "_CurrentUser";
		private const string CURRENT_GROUP = "_CurrentGroup";
		private const string CURRENT_ROLE = "_CurrentRole";
		private const string SYSTEM_USER = "_SystemUser";
		private const string STRING_HIERARCHY = "Olap Meta Data";
		private const string STRING_HIERARCHY_DESCRIPTION = "Contains the Olap meta data";

		/// <summary>
		/// Each ID is compared with ReportingUserSetting.SettingID when searching and is used to
		/// index Root().Settings when a new setting entry is added.
		/// </summary>
		readonly Guid ID_SETTING_REPORTING_LANGUAGEVARIABLE = new Guid("A68ED567-5B59-4B32-95CE-39ECE42DD0E9");
		readonly Guid ID_SETTING_REPORTING_DEFAULTUSERNAME = new Guid("D379F3D0-4BEB-43CA-A146-F9052E6B9B19");
		readonly Guid ID_SETTING_REPORTING_USERVARIABLE = new Guid("F6F2CE5C-8C42-4ECB-A5D1-C91496C96FA3");
		readonly Guid ID_SETTING_REPORTING_GROUPVARIABLE = new Guid("18F2CC96-D3F9-4853-BC6B-7F84B6F16209");
		readonly Guid ID_SETTING_REPORTING_ROLEVARIABLE = new Guid("02B59268-94EB-4815-BC82-C63D98A0E93E");
		readonly Guid ID_SETTING_REPORTING_SYSTEMUSERVARIABLE = new Guid("141225A3-538F-4F50-89CE-7A0BD2EA6C03");

		private Reporting m_Reporting;
		/// <summary>
		/// Passed to every Checkin call made by the helpers.
		/// </summary>
		bool m_thowException;

		ProjectLanguage m_langDefault;
		ProjectVariable m_varCurrentLanguage;
		ProjectVariable m_varCurrentUser;
		ProjectVariable m_varCurrentGroup;
		ProjectVariable m_varCurrentRole;
		ProjectVariable m_varSystemUser;

		/// <summary>
		/// Initializes the Reporting object.
		/// Creates all needed variables and folders if needed.
		/// </summary>
		/// <param name="reportCatalog">The Reporting object to initiliaze.</param>
		/// <returns>true if the initialization succeed else false.</returns>
		public bool Initialize(Reporting reportCatalog, bool throwException)
		{
			// Stays false for any reporting type other than ApplicationStudio or OfficePlus.
			bool result = false;

			m_Reporting = reportCatalog;
			m_thowException = throwException;

			// A null or invalid catalog makes Initialize return false without creating anything.
			if (m_Reporting != null && m_Reporting.IsValid)
			{
				Project prj;

				if (m_Reporting.TypeEnum == EReportingType.ApplicationStudio)
				{
					prj = m_Reporting.Project;

					// Creates Predefined Objects
					m_langDefault = CreateOrGetDefaultLanguage(prj, Thread.CurrentThread.CurrentUICulture);

					// Only the language variable uses Client persistency and gets a global value;
					// the other four use None and get no value.
					m_varCurrentLanguage = CreateOrGetVariable(prj, CURRENT_LANGUAGE, (int)EProjectVariablePersistency.Client);
					// For a language created by this run, Value is the culture's DisplayName; an
					// existing language contributes whatever Value it already holds.
					CreateOrGetVariableGlobalValue(m_varCurrentLanguage, m_langDefault.Value);

					m_varCurrentUser = CreateOrGetVariable(prj, CURRENT_USER, (int)EProjectVariablePersistency.None);
					m_varCurrentGroup = CreateOrGetVariable(prj, CURRENT_GROUP, (int)EProjectVariablePersistency.None);
					m_varCurrentRole = CreateOrGetVariable(prj, CURRENT_ROLE, (int)EProjectVariablePersistency.None);
					m_varSystemUser = CreateOrGetVariable(prj, SYSTEM_USER, (int)EProjectVariablePersistency.None);

					CreateOrGetStringHierarchy(prj, STRING_HIERARCHY, STRING_HIERARCHY_DESCRIPTION);

					// The settings store the variables' IDs as uppercase strings, so all the
					// variables above must already exist; the default user name is taken from the
					// current root user.
					CreateOrGetGlobalSetting(ID_SETTING_REPORTING_LANGUAGEVARIABLE, m_varCurrentLanguage.ID.ToString().ToUpper());
					CreateOrGetGlobalSetting(ID_SETTING_REPORTING_DEFAULTUSERNAME, prj.Root().User().Name);
					CreateOrGetGlobalSetting(ID_SETTING_REPORTING_USERVARIABLE, m_varCurrentUser.ID.ToString().ToUpper());
					CreateOrGetGlobalSetting(ID_SETTING_REPORTING_GROUPVARIABLE, m_varCurrentGroup.ID.ToString().ToUpper());
					CreateOrGetGlobalSetting(ID_SETTING_REPORTING_ROLEVARIABLE, m_varCurrentRole.ID.ToString().ToUpper());
					CreateOrGetGlobalSetting(ID_SETTING_REPORTING_SYSTEMUSERVARIABLE, m_varSystemUser.ID.ToString().ToUpper());

					// Root folders are matched by folder type, not by name, so an existing
					// StandardFolder with any name is reused and left unchanged.
					CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType>()
					{
						UniqueName = "Reports",
						Name = "Reports",
						Description = "Reports folder",
						Type = EReportingFolderType.StandardFolder
					});

					CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType>()
					{
						UniqueName = "Styles",
						Name = "Style Sheets",
						Description = "Style Sheets folder",
						Type = EReportingFolderType.StyleReportFolder
					});

					CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType>()
					{
						UniqueName = "Templates",
						Name = "Report Templates",
						Description = "Report Templates folder",
						Type = EReportingFolderType.TemplateFolder
					});


					// Book folders are matched by book folder type in the same way, so Standard
					// and ScheduleBound each yield at most one new folder per run.
					CreateOrGetBookFolder(new ObjectDescriptor<EReportingBookFolderType>()
					{
						UniqueName = "ReportBooks",
						Name = "Report Books",
						Description = "Report Books folder",
						Type = EReportingBookFolderType.Standard
					});

					CreateOrGetBookFolder(new ObjectDescriptor<EReportingBookFolderType>()
					{
						UniqueName = "InternalBooks",
						Name = "Internal Books",
						Description = "Internal Books folder",
						Type = EReportingBookFolderType.ScheduleBound
					});

					result = true;
				}
				else if (m_Reporting.TypeEnum == EReportingType.OfficePlus)
				{
					prj = m_Reporting.Project;

					// Creates Predefined Objects
					m_langDefault = CreateOrGetDefaultLanguage(prj, Thread.CurrentThread.CurrentUICulture);

					CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType>()
					{
						UniqueName = "GlobalReports",
						Name = "Global Reports",
						Description = "Global reports folder",
						Type = EReportingFolderType.StandardFolder
					});

					CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType>()
					{
						UniqueName = "LocalReports",
						Name = "Local Reports",
						Description = "Local reports folder",
						Type = EReportingFolderType.PlainLocalFolder
					});

					// This shares its UniqueName with the ApplicationStudio templates folder, but
					// matching still goes by the TemplateFolder type.
					CreateOrGetRootFolder(new ObjectDescriptor<EReportingFolderType>()
					{
						UniqueName = "Templates",
						Name = "Templates",
						Description = "Templates folder",
						Type = EReportingFolderType.TemplateFolder
					});

					result = true;
				}
			}

			return result;
		}


		private ProjectVariable CreateOrGetVariable(Project prj, string name, int persistency)
		{
			ProjectVariable result = null;
			
			// A new variable gets its name and persistency and is checked in; otherwise the
			// existing variable is fetched by the same name.
			if (!prj.ProjectVariables.ContainsName(name))
			{
				result = prj.ProjectVariables.Add();
				result.Name = name;
				result.Persistency = persistency;
				result.Checkin(m_thowException);
			}
			else
			{
				result = prj.ProjectVariables[name];
			}

			return result;
		}

		private ProjectVariableRoleValue CreateOrGetVariableGlobalValue(ProjectVariable variable, string content)
		{
			ProjectVariableRoleValue result = null;

			if (variable != null)
			{
				// Selects this variable's values whose IDRole is null, which is the row treated as
				// the global value.
				SelectionFilters filter = new SelectionFilters();
				filter.Add(new SelectionFilter("IDProjectVariable", CompareLogic.Equal, variable.ID));
				filter.Add(new SelectionFilter("IDRole", CompareLogic.Equal, null));

				ProjectVariableRoleValues roleValues = variable.SelectProjectVariableRoleValues(filter);

				// When such a value exists, the first match is returned and its content is left as
				// it is; content is written only into a newly added value.
				if (roleValues.Count > 0)
				{
					result = roleValues[0];
				}
				else
				{
					result = variable.ProjectVariableRoleValues.Add();
					result.Content = content;
					result.Checkin(m_thowException);
				}
			}

			return result;
		}

		private ProjectLanguage CreateOrGetDefaultLanguage(Project prj, CultureInfo culture)
		{
			CultureInfo defaultCulture = culture;
			// Moves to the parent culture unless that parent is the invariant culture: en-US has
			// parent en, so it becomes en; en's parent is invariant, so en stays en.
			if (defaultCulture.Parent != CultureInfo.InvariantCulture)
			{
				defaultCulture = culture.Parent;
			}

			ProjectLanguage result = null;
			// Refreshes the language list so that languages stored elsewhere are seen before
			// searching; a language matches on either its English name or its culture name.
			prj.ProjectLanguages.Refresh();
			
			bool found = false;
			for (int i=0; i<prj.ProjectLanguages.Count; i++)
			{
				ProjectLanguage tmp = prj.ProjectLanguages[i];
				if (tmp.Name == defaultCulture.EnglishName || tmp.Culture == defaultCulture.Name)
				{
					result = tmp;
					found = true;
					break;
				}
			}

			if (!found)
			{
				// A new language is filled from the chosen culture: English name, native name as
				// description, culture name, and display name as Value.
				result = prj.ProjectLanguages.Add();
				result.Name = defaultCulture.EnglishName;
				result.Description = defaultCulture.NativeName;
				result.Culture = defaultCulture.Name;
				result.Value = defaultCulture.DisplayName;
				result.Checkin(m_thowException);
			}

			return result;
		}

		private ProjectStringHierarchy CreateOrGetStringHierarchy(Project prj, string name, string description)
		{
			ProjectStringHierarchy result = null;
			
			// Same reuse-by-name pattern as CreateOrGetVariable, applied to string hierarchies.
			if (!prj.ProjectStringHierarchys.ContainsName(name))
			{
				result = prj.ProjectStringHierarchys.Add();
				result.Name = name;
				result.Description = description;
				result.Checkin(m_thowException);
			}
			else
			{
				result = prj.ProjectStringHierarchys[name];
			}

			return result;
		}

		private ReportingUserSetting CreateOrGetGlobalSetting(Guid idSetting, string value)
		{
			ReportingUserSetting result = null;

			// Refreshes the settings before searching; an entry matches only when it has this
			// setting ID and its AuthorizationObjectID equals Guid.Empty.
			m_Reporting.ReportingUserSettings.Refresh();

			for (int i=0; i<m_Reporting.ReportingUserSettings.Count; i++)
			{
				ReportingUserSetting tmp = m_Reporting.ReportingUserSettings[i];
				if (tmp.SettingID == idSetting && tmp.AuthorizationObjectID == Guid.Empty)
				{
					result = tmp;
					break;
				}
			}

			// When no entry is found, a new one is added with a null AuthorizationObject and the
			// given value; an existing entry keeps its stored value.
			if (result == null)
			{
				result = m_Reporting.ReportingUserSettings.Add();
				result.Setting = m_Reporting.Root().Settings[idSetting];
				result.AuthorizationObject = null;
				result.Value = value;
				result.Checkin(m_thowException);
			}

			return result;
		}

		private ReportingFolder CreateOrGetRootFolder(ObjectDescriptor<EReportingFolderType> descriptor)
		{
			ReportingFolder result = null;

			foreach (ReportingFolder folder in m_Reporting.ReportingFolders)
			{
				if (folder.ReportingFolderTypeEnum == descriptor.Type)
				{
					result = folder;
					break;
				}
			}


			if (result == null)
			{
				// The folder is created with the type's ID, tagged with the default language, and
				// given new name and description shared strings; IsTemplate is set only for
				// StyleReportFolder.
				result = m_Reporting.ReportingFolders.Add(ExtenderEReportingFolderType.Id(descriptor.Type));
				result.Name = descriptor.UniqueName;
				result.ProjectLanguage = m_langDefault;
				result.ProjectNameSharedString = CreateSharedString("FolderName", EProjectSharedStringType.Foldername, descriptor.Name);
				result.ProjectDescSharedString = CreateSharedString("FolderDescription", EProjectSharedStringType.ObjectDescription, descriptor.Description);
				result.Description = descriptor.Description;
				result.IsAdhoc = false;
				result.IsListDependent = false;
				result.IsPrivate = false;
				result.IsTemplate = (descriptor.Type == EReportingFolderType.StyleReportFolder);
				result.Checkin(m_thowException);
			}

			return result;
		}

		private ReportingBookFolder CreateOrGetBookFolder(ObjectDescriptor<EReportingBookFolderType> descriptor)
		{
			ReportingBookFolder result = null;

			foreach (ReportingBookFolder folder in m_Reporting.ReportingBookFolders)
			{
				if (folder.ReportingBookFolderTypeEnum == descriptor.Type)
				{
					result = folder;
					break;
				}
			}

			if (result == null)
			{
				// Same pattern as CreateOrGetRootFolder, except that no ProjectLanguage is
				// assigned to book folders.
				result = m_Reporting.ReportingBookFolders.Add(ExtenderEReportingBookFolderType.Id(descriptor.Type));
				result.Name = descriptor.UniqueName;
				result.ProjectNameSharedString = CreateSharedString("BookFolderName", EProjectSharedStringType.BookFolderName, descriptor.Name);
				result.ProjectDescSharedString = CreateSharedString("BookFolderDescription", EProjectSharedStringType.ObjectDescription, descriptor.Description);
				result.Description = descriptor.Description;
				result.Checkin(m_thowException);
			}

			return result;
		}

		private ProjectSharedString CreateSharedString(string name, EProjectSharedStringType type, string text)
		{
			// Always adds a new shared string; the helpers call it only after creating a folder,
			// so each new folder gets its own pair. The string is checked in before its single
			// default-language value is added and checked in, and both steps read m_langDefault.
			ProjectSharedString result = m_Reporting.Project.ProjectSharedStrings.Add(ExtenderEProjectSharedStringType.Id(type));
			result.Name = name;
			result.CreatorLanguage = m_langDefault;
			result.Checkin(m_thowException);

			ProjectSharedStringValue projectSharedStringValue = result.ProjectSharedStringValues.Add();
			projectSharedStringValue.ProjectLanguage = m_langDefault;
			projectSharedStringValue.Content = text;
			projectSharedStringValue.Checkin(m_thowException);

			return result;
		}
	}
}
