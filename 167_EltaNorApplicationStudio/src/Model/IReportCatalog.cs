using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// A report catalog object contained in a project.
	/// </summary>
	public interface IReportCatalog
	{
		Guid ID { get; }

		string Name { get; }

		string Description { get; }

		/// <summary>
		/// The catalog's root folders, which hold reports and sub folders.
		/// </summary>
		IFolders Folders { get; }
	}
}
