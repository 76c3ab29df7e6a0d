using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a folder as a container for reports.
    /// </summary>
    public interface IFolder : ILocalizableRepositoryObject, ICheckable
    {
        /// <summary>
        /// Path built from the names of all parent folders.
        /// </summary>
        string UniquePath
        {
            get;
        }
        string LocalizedPath
        {
            get;
        }
        /// <summary>
        /// Null for a top-level folder. The depth checks count levels through this property.
        /// </summary>
        IFolder Parent
        {
            get;
        }
        IReportCatalog ReportCatalog
        {
            get;
        }
        /// <summary>
        /// Sibling that this folder is placed before; sets the position among its siblings.
        /// </summary>
        IFolder Before
        {
            get;
            set;
        }
        IFolderCollection Folders
        {
            get;
        }
        IReportCollection Reports
        {
            get;
        }
        FolderTypeEnum FolderType
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the wrapped folder object
        /// </summary>
        EltaNor.ObjectModel.bridaLor.IFolder RealFolder
        {
            get;
        }

        /// <summary>
        /// Occurs when the folder is about to be deleted.
        /// </summary>
        event EventHandler<EventArgs> Deleting;
        /// <summary>
        /// Recursive enumeration of the folders below this one. The nesting checks use it.
        /// </summary>
        IEnumerable<IFolder> AllFolders { get; }
        IEnumerable<IReport> AllReports { get; }
    }
}
