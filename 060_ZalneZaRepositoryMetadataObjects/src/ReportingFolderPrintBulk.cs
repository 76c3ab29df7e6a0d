using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Partial code file for the type: <see cref="ReportingFolderPrintBulk" />.
    /// </summary>
    public sealed class ReportingFolderPrintBulk : BulkCollection
    {
        // This file contains custom code sections.

        #region User code (ReportingFolderPrintBulk)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentIndex">The index of this object in the parent bulk insert context.</param>
        /// <param name="parentGetter">The parent getter delegate.</param>
        internal ReportingFolderPrintBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates a new item and adds it to the list.
        /// </summary>
        /// <returns>
        /// The added item.
        /// </returns>
        public ReportingFolderPrintBulkData AddData()
        {
            // The item takes over this collection's parent position and getter, so every item
            // points at the same parent.
            var item = new ReportingFolderPrintBulkData(ParentIndex, ParentGetter);
            // Append puts the item in the batch; an item that is created but never appended would
            // not be saved.
            Append(item);
            return item;
        }

        #endregion
    }
}
