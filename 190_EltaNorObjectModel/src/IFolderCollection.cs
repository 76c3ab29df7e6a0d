/*
 * Declares an enumerable collection of folders. Folders are found by index or Guid, reloaded with
 * Refresh, and sorted by localized name or position. New folders are added before an existing
 * folder, and the Added and Refreshed events report changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EltaNor.ObjectModel.Events;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a collection of folders.
    /// </summary>
    public interface IFolderCollection : IEnumerable
    {
        int Count { get; }
        IFolder this[int index] { get; }
        IFolder this[Guid guid] { get; }
        bool Refresh();
        CollectionPermissionAccess Permission { get; }
        ICollection SortedByLocalizedName { get; }
        ICollection SortedByPosition { get; }
        IFolder Add(string name, string description, IFolder before);
        /// <summary>
        /// This overload sets the new folder's FolderTypeEnum. The shorter one above takes no type.
        /// </summary>
        IFolder Add(string name, string description, FolderTypeEnum type, IFolder before);
        event EventHandler<FolderEventArgs> Added;
        event EventHandler<FolderCollectionEventArgs> Refreshed;
    }
}
