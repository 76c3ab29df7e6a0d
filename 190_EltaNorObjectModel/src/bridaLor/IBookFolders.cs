using System.Collections.Generic;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents a collection of folders.
    /// </summary>
    public interface IBookFolders : INamedRepositoryObjects<IBookFolder, BookFolderEventArgs>
    {
        /// <summary>
        /// Returns objects sorted by position.
        /// </summary>
        IEnumerable<IBookFolder> SortedByPosition { get; }
        /// <summary>
        /// Creates and adds a folder to the collection.
        /// </summary>
        /// <param name="name">Folder name.</param>
        /// <param name="type">Folder type.</param>
        /// <returns>Returns the created folder.</returns>
        IBookFolder Add(string name, BookFolderType type);
    }
}
