using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents object for history ModelMember.
    /// </summary>
    /// <remarks/>
    public class ModelMemberHistory : HistoryBase
    {
        /// <summary>
        /// A read-only snapshot of a member's past state.
        /// </summary>
        internal ModelMemberHistory(DataObjectBase parent)
            : base(parent)
        { }

        /// <summary>
        /// Gets the property value for IDModelDimension.
        /// </summary>
        public ObjectId IDModelDimension
        {
            get
            {
                // OnAccess must precede every read so the snapshot data is available.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelDimensionProperty);
            }
        }
        /// <summary>
        /// Gets the property value for Name.
        /// </summary>
        public String Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(NameProperty);
            }
        }
        /// <summary>
        /// Gets the property value for Description.
        /// </summary>
        public String Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(DescriptionProperty);
            }
        }
        /// <summary>
        /// Gets the property value for Ordinal.
        /// </summary>
        public Int32 Ordinal
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Int32>(OrdinalProperty);
            }
        }
        /// <summary>
        /// Gets the property value for Type.
        /// </summary>
        public String Type
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(TypeProperty);
            }
        }

        /// <summary>
        /// The indexes and lengths mirror ModelMember's descriptors and must stay aligned with
        /// them.
        /// </summary>
        private static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor(@"IDModelDimension", 1, false, 0);
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor(@"Name", 2, false, 71);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor(@"Description", 3, true, 200);
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor(@"Ordinal", 4, false, 0);
        private static readonly PropertyDescriptor TypeProperty = new PropertyDescriptor(@"Type", 5, false, 5);
    }
}
