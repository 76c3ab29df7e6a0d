/*
 * Reports which project and catalog format versions each application type supports, and decides
 * whether a project or one report catalog holds no user content and so may be upgraded
 * automatically. Both version properties read the application type from the context on each access
 * and return -1 for types they do not list. The two upgrade checks return false at the first piece
 * of content they find.
 */
using System;
using System.Linq;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;
using EltaNor.ObjectModel;
using EltaNor.CommonObjectModel;

namespace EltaNor.Common
{
	internal class VersionService : IVersionService
	{
		private IApplicationContext appContext;

		public VersionService(IApplicationContext context)
		{
			appContext = context;
		}

		public Int32 SupportedProjectVersion
		{
			get
			{
				switch (appContext.ApplicationInfo.Type)
				{
					case ApplicationType.Desktop:
					case ApplicationType.Light:
					case ApplicationType.OlapViewer:
					case ApplicationType.Server:
					case ApplicationType.Smart:
					case ApplicationType.SmartKala:
						return 13;

					default:
						return -1;
				}
			}
		}

		public Int32 SupportedCatalogVersion
		{
			get
			{
				// Server and smart types share catalog version 16, while desktop, light and OLAP
				// viewer share 6; e.g. a Light application gets project version 13 but catalog
				// version 6.
				switch (appContext.ApplicationInfo.Type)
				{
					case ApplicationType.Server:
					case ApplicationType.Smart:
					case ApplicationType.SmartKala:
						return 16;

					case ApplicationType.Desktop:
					case ApplicationType.Light:
					case ApplicationType.OlapViewer:
						return 6;

					default:
						return -1;
				}
			}
		}

		/// <summary>
		/// True only when the project has no non-system variables, no OLAP lists and no project
		/// data sources; a null project gives false.
		/// </summary>
		public Boolean CanAutoUpgrade(IProject project)
		{
			if (project == null) return false;

			ICommonSubSystem commonSubSys = project.SubSystems[SubSystemType.Common]
				as ICommonSubSystem;
			IOlapSubSystem olapSubsys = project.SubSystems[SubSystemType.Olap]
				as IOlapSubSystem;
			// there are some variables
			if (commonSubSys.Variables.Any(v => v.IsSystemVariable == false)) return false;
			// lists
			if (olapSubsys.Lists.Count > 0) return false; // there are some list objects
			// datasources
			if (olapSubsys.DatabaseAliases.Service<ProjectDataSources>().Count > 0) return false;
			return true;
		}

		/// <summary>
		/// Returns false for a null project, an empty catalog id, an id with no catalog, a catalog
		/// with any reports or scripts, or one lacking its built-in folders; only a catalog passing
		/// every check gives true.
		/// </summary>
		public Boolean CanAutoUpgrade(IProject project, Guid idCatalog)
		{
			if (project == null || idCatalog == Guid.Empty)
				return false;

			IReportingSubSystem reportingSubsys = project.SubSystems[SubSystemType.Reporting]
				as IReportingSubSystem;
			
			IReportCatalog catalog = reportingSubsys.ReportCatalogs[idCatalog];

			if (catalog == null) return false;
			if (catalog.AnyReportsAvailable()) return false;
			if (!catalog.HasBuiltInFolders()) return false;
			if (catalog.RealReporting.Scripts.Count > 0)
				return false;
			return true;
		}
	}
}
