/*
 * Makes sure a dashboard catalog's project has a default language, a root dashboard folder and
 * three built-in content connections: dashboards, widget templates and widget types. Initialize
 * stores the catalog and the throw flag in fields and resolves the language first. Each
 * CreateOrGet helper reuses an existing object and only creates and checks in a new one when none
 * matches, so a second run adds nothing that is already there. Every Checkin receives the caller's
 * throwException flag.
 */
using System.Globalization;

namespace AlnoLix.Tree
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Resources;

    using ZalneZa.Common.Application;

    using AlnoLix.ServerAPI.Database;

    /// <summary>
    /// Initialization of dashboard catalog folder container
    /// </summary>
    internal class DashboardCatalogInit
    {
        /// <summary>
        /// UniqueName becomes the object's Name. Name and Description become shared-string texts.
        /// Type and ChildOrder are read only for content connections.
        /// </summary>
        private class ObjectDescriptor
		{
			public String UniqueName { get; set; }
			public String Name { get; set; }
			public String Description { get; set; }
			public String Type { get; set; }
			public Int32 ChildOrder { get; set; }
		}

        /// <summary>
        /// Initialize sets these fields and the helpers read them. CreateSharedString needs both
        /// _dashboardCatalog and _langDefault.
        /// </summary>
        private DashboardCatalog _dashboardCatalog;
        private Boolean _thowException;
        private ProjectLanguage _langDefault;

        /// <summary>
        /// Initialize Dashboard Catalog folder contrainer
        /// </summary>
        public Boolean Initialize(DashboardCatalog dashboardCatalog, Boolean throwException)
        {
            Boolean isOk = false;
            _dashboardCatalog = dashboardCatalog;
            _thowException = throwException;

            // When the catalog is null or not valid, nothing is created and false is returned.
            if (_dashboardCatalog != null && _dashboardCatalog.IsValid)
            {
                Project prj = _dashboardCatalog.Project;
                
                // This must run before any folder or connection is made, because
                // CreateSharedString tags each string and value with _langDefault.
                _langDefault = this.CreateOrGetDefaultLanguage(prj, System.Threading.Thread.CurrentThread.CurrentUICulture);

                // Dashboard folder for published dashboards
				this.CreateOrGetRootFolder(
					new ObjectDescriptor()
					{
						UniqueName = "PublicDashboards",
						Name = "Public Dashboards",
						Description = "Public dashboards folder"
					});

				// Content connection for dashboards
                this.CreateOrGetContentConnection(
					prj, new ObjectDescriptor()
					{
						UniqueName = "Dashboards",
						Name = "Dashboards", // LBLWord
						Description = "The dashboards that are stored in the current project.", // LBLWord
						Type = "Contents",
						ChildOrder = -3
					});

                // Content connection for widget templates
                this.CreateOrGetContentConnection(
					prj, new ObjectDescriptor()
					{
						UniqueName = "Widgets",
						Name = "Widgets", // LBLWord
						Description = "A set of preconfigured toolbox widgets for reuse in multiple dashboards. ", // LBLWord
						Type = "WidgetTemplates",
						ChildOrder = -2
					});

                // Content connection for widget types
                this.CreateOrGetContentConnection(
					prj, new ObjectDescriptor()
					{
						UniqueName = "Toolbox",
						Name = "Toolbox", // LBLWord
						Description = "A set of generic widgets, for example, to add Web pages, pictures or text.", // LBLWord
						Type = "WidgetTypes",
						ChildOrder = -1
					});

                isOk = true;
            }

            return isOk;
        }

        /// <summary>
        /// A specific culture such as en-US is replaced by its parent, en. A culture whose Parent
        /// is the InvariantCulture instance is used unchanged.
        /// </summary>
        private ProjectLanguage CreateOrGetDefaultLanguage(Project prj, CultureInfo culture)
        {
            CultureInfo inv = culture;

            if (inv.Parent != CultureInfo.InvariantCulture)
                inv = culture.Parent;

            ProjectLanguage language = null;
            // The list is refreshed so the search sees the stored languages. If none matches, a
            // new language is built from the culture's names and checked in.
            prj.ProjectLanguages.Refresh();

            bool found = false;
            for (int i = 0; i < prj.ProjectLanguages.Count; i++)
            {
                ProjectLanguage lang = prj.ProjectLanguages[i];
                // A language matches by English name or by culture name, and the first match wins.
                if (lang.Name == inv.EnglishName || lang.Culture == inv.Name)
                {
                    language = lang;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                language = prj.ProjectLanguages.Add();

                language.Name = inv.EnglishName;
                language.Description = inv.NativeName;
                language.Culture = inv.Name;
                language.Value = inv.DisplayName;
                    
                language.Checkin(_thowException); 
            }

            return language;
        }

        /// <summary>
        /// FirstOrDefault has no condition, so any existing folder is returned, whatever its name,
        /// and the descriptor is ignored.
        /// </summary>
        private DashboardFolder CreateOrGetRootFolder(ObjectDescriptor descriptor)
		{
			DashboardFolder obj = this._dashboardCatalog.DashboardFolders.FirstOrDefault();
			if (obj == null)
			{
				obj = this._dashboardCatalog.DashboardFolders.Add();

				obj.Name = descriptor.UniqueName;
				obj.NameProjectSharedString = this.CreateSharedString(
					"DashboardFolderName",
					EProjectSharedStringType.DashboardFolderName,
					descriptor.Name);
				obj.DescProjectSharedString = this.CreateSharedString(
					"DashboardFolderDescription",
					EProjectSharedStringType.ObjectDescription,
					descriptor.Description);

				obj.Checkin(this._thowException);
			}

			return obj;
		}

        private ProjectContentConnection CreateOrGetContentConnection(Project project, ObjectDescriptor descriptor)
        {
            Guid providerId = new Guid(DashboardCatalog.BuiltInContentConnectionProviderId.ToString());
            // Connections are matched only by provider and ConnectionType, not by name. So the
            // types Contents, WidgetTemplates and WidgetTypes each get their own connection.
            ProjectContentConnection obj = project.ProjectContentConnections.FirstOrDefault(
                con => con.IDContentProvider == providerId && con.ConnectionType == descriptor.Type);
            if (obj == null)
            {
                obj = project.ProjectContentConnections.Add();

                obj.IDContentProvider = providerId;
                obj.ConnectionType = descriptor.Type;
                obj.Name = descriptor.UniqueName;
				obj.NameProjectSharedString = this.CreateSharedString(
					"ContentConnectionName",
					EProjectSharedStringType.ContentConnectionName,
					descriptor.Name);
				obj.DescProjectSharedString = this.CreateSharedString(
					"ContentConnectionDescription",
					EProjectSharedStringType.ObjectDescription,
					descriptor.Description);
				
				obj.XMLConfiguration = "<configuration/>";
                
                // The connection is checked in before its setting is added. The setting then takes
                // the descriptor's ChildOrder (-3, -2 or -1) and is checked in separately.
                obj.Checkin(_thowException);


                ProjectContentConnectionSetting contentConnectionSetting = obj.ProjectContentConnectionSettings.Add();

                contentConnectionSetting.AutoConnect = true;
                contentConnectionSetting.LanguageID = 0;

                contentConnectionSetting.DatabaseAuthenticationTypeID = ExtenderEDatabaseAuthenticationType.Id(EDatabaseAuthenticationType.Existingconnection);
				contentConnectionSetting.ChildOrder = descriptor.ChildOrder;
                contentConnectionSetting.AuthorizationObject = null;
                
                contentConnectionSetting.Checkin(_thowException);

            }
            return obj;
        }

        /// <summary>
        /// Creates a string of the given type, checks it in, then adds and checks in one value
        /// holding text in the default language.
        /// </summary>
        private ProjectSharedString CreateSharedString(String name, EProjectSharedStringType type, String text)
        {
            ProjectSharedString ss = _dashboardCatalog.Project.ProjectSharedStrings.Add(ExtenderEProjectSharedStringType.Id(type));
            ss.Name = name;
            ss.CreatorLanguage = _langDefault;
            ss.Checkin(_thowException);

            ProjectSharedStringValue ssv = ss.ProjectSharedStringValues.Add();
            ssv.ProjectLanguage = _langDefault;
            ssv.Content = text;
            ssv.Checkin(_thowException);

            return ss;
        }
    }


}
