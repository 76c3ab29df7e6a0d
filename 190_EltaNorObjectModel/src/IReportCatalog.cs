using System;
using EltaNor.ObjectModel.Events;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a reporting catalog as a root container for folders and reports.
    /// </summary>
    public interface IReportCatalog : INamedRepositoryObject, ICheckable
    {
        ReportingVersion Version { get; }
        /// <summary>
        /// Releases the loaded folder objects of this catalog.
        /// </summary>
        void ReleaseFolders();
    	/// <summary>
    	/// Returns true if the upgrade succeeded.
    	/// </summary>
    	bool Upgrade();
		bool AnyReportsAvailable();
		bool HasBuiltInFolders();
        /// <summary>
        /// The project that owns the catalog. The nesting checks go up from the catalog through
        /// several Parent steps to reach the object model root.
        /// </summary>
        IProject Parent { get; }
        ReportCatalogType Type { get; }
        IFolderCollection Folders { get; }
        IReportCatalogUserSettings UserSettings { get; }


        /// <summary>
        /// Returns a wrapped report catalog object
        /// </summary>
        EltaNor.ObjectModel.bridaLor.IReportCatalog RealReporting { get; }
    }
}
