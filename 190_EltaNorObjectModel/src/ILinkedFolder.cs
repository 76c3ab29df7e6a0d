using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a linked folder.
    /// </summary>
    public interface ILinkedFolder
    {
        /// <summary>
        /// Path of the folder that the link points to.
        /// </summary>
        string GetLinkedFolderPath { get; }

        IFolder ParentLocalFolder { get; }

    }
}
