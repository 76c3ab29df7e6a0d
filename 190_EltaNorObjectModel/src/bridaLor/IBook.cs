using System;
using System.Collections.Generic;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents a book.
    /// </summary>
    public interface IBook : ILocalizableRepositoryObject, IBookDefinition, ICheckable, IExport
    {
        /// <summary>
        /// Identifier of the book's string.
        /// </summary>
        StringID StringID { get; }
        /// <summary>
        /// Sort key among sibling books. It is stored as a float.
        /// </summary>
        float Position { get; }
        IBookFolder Parent { get; }
        /// <summary>
        /// Each flag allows or blocks one use of the book.
        /// </summary>
        bool CanUseForPrinting{ get; set; }
        bool CanUseForScheduling{ get; set; }
        bool CanUseForBursting { get; set; }

        /// <summary>
        /// Gets or sets a value that specifies what the user can change in a book when it is opened.
        /// </summary>
        BookEditMode ViewerEditMode { get; set; }

        /// <summary>
        /// IDs of the scheduled tasks that use this book.
        /// </summary>
        IEnumerable<Guid> DependentScheduledTasks { get; }
        /// <summary>
        /// Moves a book to a new location.
        /// </summary>
        /// <param name="newParent">Target folder.</param>
        /// <param name="position">Position.</param>
        /// <returns><c>true</c> on successful move. Otherwise, <c>false</c>.</returns>
        bool Move(IBookFolder newParent, int position);
    }
}
