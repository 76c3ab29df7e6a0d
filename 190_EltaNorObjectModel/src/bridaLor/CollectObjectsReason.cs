using System.Linq;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values represent the source from which CollectObjects method is called.
    /// </summary>
    internal enum CollectObjectsReason
    {
        /// <summary>
        /// Delete source.
        /// </summary>
        Delete,
        /// <summary>
        /// CheckIn source.
        /// </summary>
        CheckIn,
        /// <summary>
        /// CheckOut source.
        /// </summary>
        CheckOut,
        /// <summary>
        /// UndoCheckOut source.
        /// </summary>
        UndoCheckOut
    }
}
