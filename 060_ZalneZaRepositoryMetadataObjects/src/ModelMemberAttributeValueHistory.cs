using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents object for history ModelMemberAttributeValue.
    /// </summary>
    /// <remarks/>
    public class ModelMemberAttributeValueHistory : HistoryBase
    {
        /// <summary>
        /// A read-only snapshot of an attribute value's past state.
        /// </summary>
        internal ModelMemberAttributeValueHistory(DataObjectBase parent)
            : base(parent)
        { }

        /// <summary>
        /// Gets the property value for IDModelAttribute.
        /// </summary>
        public ObjectId IDModelAttribute
        {
            get
            {
                // OnAccess runs before every read so the base can prepare the snapshot data first.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelAttributeProperty);
            }
        }
        /// <summary>
        /// Gets the property value for IDModelMember.
        /// </summary>
        public ObjectId IDModelMember
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelMemberProperty);
            }
        }
        /// <summary>
        /// Gets the property value for Value.
        /// </summary>
        public String Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ValueProperty);
            }
        }
        /// <summary>
        /// Gets the property value for IDModelDimensionAttributTable.
        /// </summary>
        public ObjectId IDModelDimensionAttributTable
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelDimensionAttributTableProperty);
            }
        }

        /// <summary>
        /// These descriptors must keep the same names and indexes as those on
        /// ModelMemberAttributeValue, or the history rows are read from the wrong slots.
        /// </summary>
        private static readonly PropertyDescriptor IDModelAttributeProperty = new PropertyDescriptor(@"IDModelAttribute", 1, false, 0);
        private static readonly PropertyDescriptor IDModelMemberProperty = new PropertyDescriptor(@"IDModelMember", 2, false, 0);
        private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor(@"Value", 3, true, 255);
        private static readonly PropertyDescriptor IDModelDimensionAttributTableProperty = new PropertyDescriptor(@"IDModelDimensionAttributTable", 4, false, 0);
    }
}
