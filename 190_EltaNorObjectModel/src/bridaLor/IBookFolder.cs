using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents a book folder.
    /// </summary>
    public interface IBookFolder : ILocalizableRepositoryObject, ICheckableParent, IExportImport<ILocalizableRepositoryObject>
    {
        StringID StringID { get; }
        /// <summary>
        /// True for the top folder of the tree; its Parent is expected to be null.
        /// </summary>
        bool IsRootFolder { get; }
        /// <summary>
        /// Folder supplied with the system rather than created by a user.
        /// </summary>
        bool IsBuiltIn { get; }
        float Position { get; }
        BookFolderType Type { get; }
        IBookFolder Parent { get; }
        IBookFolder RootFolder { get; }
        /// <summary>
        /// The owning catalog. The nesting checks start from here to find the root.
        /// </summary>
        IReportCatalog Catalog { get; }
        /// <summary>
        /// Permission taking the contained objects into account.
        /// </summary>
        ObjectPermissionAccess PermissionRecursive { get; }

        IBookFolders Folders { get; }
        IBooks Books { get; }
        /// <summary>
        /// Enumerates over all books.
        /// </summary>
        IEnumerable<IBook> AllBooks { get; }

        /// <summary>
        /// Enumerates over all folders recursively.
        /// </summary>
        IEnumerable<IBookFolder> AllFolders { get; }

        /// <summary>
        /// Finds a book either by ID or by unique name.
        /// </summary>
        IBook FindBook(Guid id);
        IBook FindBook(string uniqueName);
        /// <summary>
        /// Moves a folder to a new location.
        /// </summary>
        /// <param name="newParent">Target folder.</param>
        /// <param name="position">Position.</param>
        /// <returns><c>true</c> on successful move. Otherwise, <c>false</c>.</returns>
        bool Move(IBookFolder newParent, int position);
    }
}
