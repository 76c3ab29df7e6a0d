#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414

using System.Runtime.CompilerServices;
using ZalneZa.Common.Validation;

using ZalneZa.Common.Database;
using ZalneZa.Common.Content;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Resources;



namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents an collection of field histories
    /// </summary>
    public partial class ModelFieldHistory : HistoryBase
    {
        #region Internal Attributes
        
        /// <summary>
        /// PropertyDescriptor for IDTable.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDTableProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDTable", 1, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for IDDataType.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDDataTypeProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDDataType", 2, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Name.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Name", 3, false, 50
        );
        
        /// <summary>
        /// PropertyDescriptor for Description.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Description", 4, true, 200
        );
        
        /// <summary>
        /// PropertyDescriptor for AllowNull.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor AllowNullProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "AllowNull", 5, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Mandatory.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor MandatoryProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Mandatory", 6, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for DefaultValue.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor DefaultValueProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "DefaultValue", 7, false, 255
        );
        
        /// <summary>
        /// PropertyDescriptor for Width.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor WidthProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Width", 8, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Precision.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor PrecisionProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Precision", 9, false, 0
        );


        #endregion
        #region Cascaded properties

        /// <summary>
        /// Gets IDTable.
        /// Id of the table
        /// </summary>
        public ZalneZa.Common.ObjectId IDTable
        {
            // Every getter calls OnAccess before reading RawData, so whatever the history base
            // does on first access runs before the value is read.
            get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(IDTableProperty); }
        }
        
        /// <summary>
        /// Gets IDDataType.
        /// Data type ID
        /// </summary>
        public ZalneZa.Common.ObjectId IDDataType
        {
            // The data type is held as an id only; no linked object is resolved here, so callers
            // look it up themselves.
            get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(IDDataTypeProperty); }
        }
        
        /// <summary>
        /// Gets Name.
        /// Name of the field
        /// </summary>
        public string Name
        {
            // Name is read from the same RawData slot that the descriptor declares with a maximum
            // length of 50.
            get { OnAccess(); return RawData.GetValue<string>(NameProperty); }
        }
        
        /// <summary>
        /// Gets Description.
        /// Description of the field
        /// </summary>
        public string Description
        {
            // Description is the only property of this history that its descriptor marks as
            // nullable, so callers should expect null here.
            get { OnAccess(); return RawData.GetValue<string>(DescriptionProperty); }
        }
        
        /// <summary>
        /// Gets AllowNull.
        /// Is it allowed to have field value with Null 
        /// </summary>
        public bool AllowNull
        {
            // AllowNull and Mandatory are stored as separate flags, and nothing in this class
            // checks that the two agree.
            get { OnAccess(); return RawData.GetValue<bool>(AllowNullProperty); }
        }
        
        /// <summary>
        /// Gets Mandatory.
        /// Must not be NULL or blank
        /// </summary>
        public bool Mandatory
        {
            get { OnAccess(); return RawData.GetValue<bool>(MandatoryProperty); }
        }
        
        /// <summary>
        /// Gets DefaultValue.
        /// Default value of the field
        /// </summary>
        public string DefaultValue
        {
            // The descriptor gives DefaultValue a maximum length of 255, and the value is stored
            // as a string whatever the field's data type is.
            get { OnAccess(); return RawData.GetValue<string>(DefaultValueProperty); }
        }
        
        /// <summary>
        /// Gets Width.
        /// Width of field
        /// </summary>
        public int Width
        {
            // Width and Precision are read as plain int because their descriptors are not
            // nullable, unlike the nullable Width of an import/export column.
            get { OnAccess(); return RawData.GetValue<int>(WidthProperty); }
        }
        
        /// <summary>
        /// Gets Precision.
        /// Precision of the field
        /// </summary>
        public int Precision
        {
            get { OnAccess(); return RawData.GetValue<int>(PrecisionProperty); }
        }
        #endregion
        #region Construction/Cleanup
        
        /// <summary>
        /// Internal constructor 
        /// </summary>
        /// <param name="parent">
        /// Parent data object. Must not be null.
        /// </param>
        internal ModelFieldHistory(DataObjectBase parent) : 
                base(parent)
        {
        }
        #endregion        
    }
}
