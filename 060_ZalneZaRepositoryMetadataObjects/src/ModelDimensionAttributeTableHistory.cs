/*
 * Presents one history row of a model dimension attribute table through read-only getters for its
 * two ids and its ordinal. Each getter calls OnAccess and then reads the value from RawData by
 * slot index.
 */
#region using Directive

using System;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the Model Dimension Attribute Table Object for history purposes.
    /// </summary>
    public class ModelDimensionAttributeTableHistory : HistoryBase
    {
        #region Properties
        /// <summary>
        /// Private copies of the live object's descriptors with the same indices 1 to 3, so history
        /// values are read from the same slot positions as the live record.
        /// </summary>
        private static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 1, false, 0);
        private static readonly PropertyDescriptor IDModelAttributeTableProperty = new PropertyDescriptor("IDModelAttributeTable", 2, false, 0);
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3, false, 0);
        #endregion

        #region Constructor
        internal ModelDimensionAttributeTableHistory(DataObjectBase parent) :
            base(parent)
        {
        }
        #endregion

        #region Accessors
        public ObjectId IDModelDimension
        {
            // OnAccess runs before every read. The class has no setters, so these values cannot be
            // changed through it.
            get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelDimensionProperty); }
        }

        public ObjectId IDModelAttributeTable
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelAttributeTableProperty); }
        }

        public Int32 Ordinal
        {
            get { OnAccess(); return RawData.GetValue<Int32>(OrdinalProperty); }
        }
        #endregion
    }
}
