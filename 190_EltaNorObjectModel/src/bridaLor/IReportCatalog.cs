using System;
using System.Collections.Generic;
using System.Collections;

using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary> [Object] A report catalog stores and manages objects that are related to on-demand operative reporting tasks </summary>
    public interface IReportCatalog : INamedRepositoryObject, ICheckableParent
    {
        #region Thread synchronization

        /// <summary> SpecialPermission of the current project catalog for multi-thread synchronization in Visual Report Designer. </summary>
        SpecialPermission SpecialPermission { get; }

        #endregion
        #region General properties

        /// <summary>Returns the project that the current catalog belongs to </summary>
        IProject Parent { get; }

        #endregion
        #region Folder Management

        /// <summary>Returns the report folder tree that belongs to the current catalog </summary>
        IFolders Folders { get; }

        /// <summary>Returns all reports of the report folder tree</summary>
        IEnumerable<IReportBase> AllReports { get; }
        /// <summary>Gets all folders of the report folder tree</summary>
        IEnumerable<IFolder> AllFolders { get; }

        /// <summary>Returns the book folder tree that belongs to the current catalog </summary>
        IBookFolders BookFolders { get; }

        /// <summary>Gets all books of the book folder tree</summary>
        IEnumerable<IBook> AllBooks { get; }
        /// <summary>Gets all book folders of the book folder tree</summary>
        IEnumerable<IBookFolder> AllBookFolders { get; }

        /// <summary>All enabled and disabled scheduled tasks for published and local reports and books [sorted]</summary>
        IScheduledTasks ScheduledTasks { get; }

        #endregion
        #region Settings

        /// <summary> Provides access to report catalog behavior, appearance, and default setting </summary>
        IReportCatalogSettings Settings { get; }

        /// <summary> Catalog-specific, server-side scripts that can be defined as actions or conditions </summary>
        IRepositoryScripts Scripts { get; }

        #endregion
        #region Engines

        /// <summary> Returns all engines which can be used by reports of the current catalog </summary>
        IEngines Engines { get; }

        #endregion
        #region Package Management

        /// <summary>
        /// Checks a package, given as XML, before import; the out parameter lists the objects it
        /// describes.
        /// </summary>
        bool CheckPackageContent(string xml, out IEnumerable<ManifestObjectDescriptor> objects);

        #endregion

        #region Direct Access To Objects

        /// <summary>
        /// Each Find method searches the whole catalog, by guid or by unique name.
        /// </summary>
        IFolder FindFolder(Guid guid);
        IFolder FindFolder(string uniqueName);

        IReportBase FindReport(Guid guid);
        IReportBase FindReport(string uniqueName);

        IBookFolder FindBookFolder(Guid guid);
        IBookFolder FindBookFolder(string uniqueName);

        IBook FindBook(Guid guid);
        IBook FindBook(string uniqueName);

        /// <summary>
        /// Scheduled tasks can be found only by guid.
        /// </summary>
        IScheduledTask FindScheduledTask(Guid guid);

        #endregion
        #region Sorting Support

        /// <summary>
        /// The Comparison and IComparer members come in matching pairs, for List.Sort and for
        /// sorted collections.
        /// </summary>
        Comparison<IFolder> FolderPositionComparison { get; }
        Comparison<IReportBase> ReportPositionComparison { get; }

        Comparison<IBookFolder> BookFolderPositionComparison { get; }
        Comparison<IBook> BookPositionComparison { get; }

        /// <summary>
        /// IComparer versions of the comparisons above.
        /// </summary>
        IComparer<IFolder> FolderPositionComparer { get; }
        IComparer<IReportBase> ReportPositionComparer { get; }

        IComparer<IBookFolder> BookFolderPositionComparer { get; }
        IComparer<IBook> BookPositionComparer { get; }
        #endregion
    }
}
