using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

using QuateTo.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Folder of a report catalog that holds reports, subfolders and report variables</summary>
    public interface IFolder : ILocalizableRepositoryObject, ICheckableParent, IExportImport<ILocalizableRepositoryObject>, IContentPackageObject
    {
        #region Accessors

        /// <summary>Returns the globally unique string ID of the folder</summary>
        StringID StringID { get; }
        /// <summary>
        /// Kind of folder, set when IFolders.Add creates it.
        /// </summary>
        FolderType Type { get; }

        /// <summary>
        /// Shows whether Parent and RootFolder point to this same folder.
        /// </summary>
        bool IsRootFolder { get; }
        bool IsBuiltIn { get; }

        /// <summary>
        /// Float position used to order sibling folders, as used by SortedByPosition.
        /// </summary>
        float Position { get; }

        /// <summary>Returns the parent folder</summary>
        IFolder Parent { get; }
        /// <summary>
        /// Top of the folder tree this folder belongs to.
        /// </summary>
        IFolder RootFolder { get; }
        IReportCatalog Catalog { get; }

        /// <summary>
        /// Permission checked across the folder and its contents.
        /// </summary>
        ObjectPermissionAccess PermissionRecursive { get; }

        #endregion
        #region Content

        /// <summary>
        /// Only the direct subfolders and reports; AllFolders and AllReports cover the whole
        /// subtree.
        /// </summary>
        IFolders Folders { get; }
        IReports Reports { get; }

        /// <summary>Returns all reports below the current folder</summary>
        IEnumerable<IReportBase> AllReports { get; }
        /// <summary>Returns all folders below the current folder</summary>
        IEnumerable<IFolder> AllFolders { get; }

        /// <summary>
        /// Settings that belong to this folder.
        /// </summary>
        IFolderSettings Settings { get; }

        /// <summary>
        /// Report variables (POVs) defined on this folder.
        /// </summary>
        IPointOfViews PointOfViews { get; }

        #endregion
        #region History

        IHistoryCollection History { get; }

        #endregion
        #region Methods

        /// <summary>
        /// Finds a report by guid or by unique name.
        /// </summary>
        IReportBase FindReport(Guid id);
        IReportBase FindReport(string uniqueName);

        /// <summary>Move a folder to another parent folder</summary>
        bool Move(IFolder newParent, int position);

        /// <summary>
        /// POV definitions read and written as a stream.
        /// </summary>
        StreamWrapper GetPOVStream();
        void SetPOVStream(Stream stream);

        #endregion
    }

    /// <summary>Read-only access to a collection of solutions and reports for operative usage</summary>
    public interface IFolders : INamedRepositoryObjects<IFolder, FolderEventArgs>, IEnumerable<IFolder>
    {
        /// <summary>Sorts the reports ascending by position</summary>
        IEnumerable<IFolder> SortedByPosition { get; }

        /// <summary>Adds a new folder below the current folder</summary>
        IFolder Add(string name, FolderType type);
    }
}
