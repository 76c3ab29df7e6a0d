using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Defines the means and methods of a report catalog folder. A report catalog
	/// folder acts as a container for sub folders (IFolder) and reports (IReport).
	/// </summary>
	public interface IFolder
	{
		Guid ID { get; }

		string LocalizedName { get; set; }

		string Description { get; set; }

		/// <summary>
		/// Which kinds of object the folder may hold, as described on FolderType.
		/// </summary>
		FolderType Type { get; }

		bool IsRootFolder { get; }

		float Position { get; }

		/// <summary>
		/// A read-only propery indicating the calling service's rights on the
		/// folder object.
		/// </summary>
		ObjectPermissionAccess Permission { get; }

		/// <summary>
		/// Reports handed out by Reports return this folder as their Parent.
		/// </summary>
		IFolder Parent { get; }

		/// <summary>
		/// Provides access to the folders contained by this one.
		/// </summary>
		IFolders Folders { get; }

		/// <summary>
		/// Provides access to the reports contained in this folder.
		/// </summary>
		IReports Reports { get; }

		bool Update();

		bool Refresh();
	}
}
