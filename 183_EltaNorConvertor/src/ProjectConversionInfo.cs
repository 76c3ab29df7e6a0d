using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.Convertor
{
	/// <summary>
	/// A project offered for conversion, with its report catalogs.
	/// </summary>
	public class ProjectConversionInfo
	{
		private readonly IProject project;
		private readonly List<IReportCatalog> reportCatalogs = new List<IReportCatalog>();
		private readonly bool convertProject;

		public ProjectConversionInfo(IProject _project, bool checkVersion)
		{
			project = _project;
			convertProject = true;
			IReportingSubSystem reporting = project.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;
			if (reporting != null)
				foreach (IReportCatalog catalog in reporting.ReportCatalogs)
					reportCatalogs.Add(catalog);
		}

		public IProject Project
		{
			get { return project; }
		}

		public bool ConvertProject
		{
			get { return convertProject; }
		}

		public List<IReportCatalog> ReportCatalogs
		{
			get { return reportCatalogs; }
		}

		/// <summary>
		/// The project's first report catalog, which project-level conversion logs in against; null when it has none.
		/// </summary>
		public IReportCatalog FirstCatalog
		{
			get { return reportCatalogs.Count > 0 ? reportCatalogs[0] : null; }
		}

		public bool HasCompatibleCatalogs
		{
			get { return reportCatalogs.Count > 0; }
		}

		public override string ToString()
		{
			return project.UniqueName;
		}
	}
}
