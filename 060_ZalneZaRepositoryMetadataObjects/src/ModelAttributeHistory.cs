using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// An instance of this object type represents the old state of a <see cref="ModelAttribute"/> object which was changed or deleted.
	/// </summary>
	///
	/// <remarks>
	/// An instance of this class cannot be initialized manually, so there are no accessible constructors.<br/>
	/// An instance of a history object will be initialized and returned by <see cref="DataObjectBase.GetOldState"/> of an <see cref="ModelAttribute"/> object,<br/>
	/// by <see cref="ModelAttributeHistories" /> or other methods.
	/// </remarks>
    public class ModelAttributeHistory : HistoryBase
	{
		#region Members
		#region Property Descriptors
		/// <summary>
		/// The property descriptor of the property "Name" from collection "History of ModelAttribute" with inner name "Name", Index = 1, Type = String, Size = 11.
		/// </summary>
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 11);
		
		/// <summary>
		/// The property descriptor of the property "Description" from collection "History of ModelAttribute" with inner name "Description", Index = 2, Type = String, Size = 48, NULL = True.
		/// </summary>
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 48);
		
		/// <summary>
		/// The property descriptor of the property "DefaultValue" from collection "History of ModelAttribute" with inner name "DefaultValue", Index = 3, Type = String, Size = 255, NULL = True.
		/// </summary>
		private static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 3, true, 255);
		
		/// <summary>
		/// The property descriptor of the property "IDModel" from collection "History of ModelAttribute" with inner name "IDModel", Index = 4, Type = ObjectId.
		/// </summary>
		private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 4, false, 0);
		
		/// <summary>
		/// The property descriptor of the property "OnlyOffline" from collection "History of ModelAttribute" with inner name "OnlyOffline", Index = 5, Type = Boolean.
		/// </summary>
		private static readonly PropertyDescriptor OnlyOfflineProperty = new PropertyDescriptor("OnlyOffline", 5, false, 0);
		
		/// <summary>
		/// The property descriptor of the property "IsNumeric" from collection "History of ModelAttribute" with inner name "IsNumeric", Index = 6, Type = Boolean.
		/// </summary>
		private static readonly PropertyDescriptor IsNumericProperty = new PropertyDescriptor("IsNumeric", 6, false, 0);
		
		/// <summary>
		/// The property descriptor of the property "Length" from collection "History of ModelAttribute" with inner name "Length", Index = 7, Type = Int, NULL = True.
		/// </summary>
		private static readonly PropertyDescriptor LengthProperty = new PropertyDescriptor("Length", 7, true, 0);
		#endregion	
		#endregion
		
		#region Constructors
        /// <summary>
        /// Only internal code can construct this; callers get instances through
        /// ModelAttributeHistories.
        /// </summary>
        internal ModelAttributeHistory(DataObjectBase parent) : base(parent)
        {
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets the Attribute Name [Name].
        /// </summary>
        /// <value>
        /// The Attribute Name [Name] (inner name Name).
        /// </value>
        /// <remarks>
        /// Max. Length = 11.
        /// </remarks>
        public string Name
        {
            get
            {
                // OnAccess runs before every read so that the base class can prepare the data
                // before RawData is read.
                this.OnAccess();
                // These descriptors are private copies that use the same indexes and sizes as
                // ModelAttribute; if either class changes, both must change together.
                return this.RawData.GetValue<string>(NameProperty);
            }
        }

        /// <summary>
        /// Gets the Description [Description].
        /// </summary>
        /// <value>
        /// The Description [Description] (inner name Description).
        /// </value>
        /// <remarks>
        /// Max. Length = 48.
        /// </remarks>
        public string Description
        {
            get
            {
                this.OnAccess();
                // Description may be null, as in the live object.
                return this.RawData.GetValue<string>(DescriptionProperty);
            }
        }

        /// <summary>
        /// Gets the Default Value [DefaultValue].
        /// </summary>
        /// <value>
        /// The Default Value [DefaultValue] (inner name DefaultValue).
        /// </value>
        /// <remarks>
        /// Max. Length = 255.
        /// </remarks>
        public string DefaultValue
        {
            get
            {
                this.OnAccess();
                // DefaultValue may be null and holds up to 255 characters.
                return this.RawData.GetValue<string>(DefaultValueProperty);
            }
        }

        /// <summary>
        /// Gets the Model ID [IDModel].
        /// </summary>
        /// <value>
        /// The Model ID [IDModel] (inner name IDModel).
        /// </value>
        public ZalneZa.Common.ObjectId IDModel
        {
            get
            {
                this.OnAccess();
                // This is the model the attribute belonged to in this old state, which can differ
                // from its current IDModel.
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelProperty);
            }
        }

        /// <summary>
        /// Gets the Offline [OnlyOffline].
        /// </summary>
        /// <value>
        /// The Offline [OnlyOffline] (inner name OnlyOffline).
        /// </value>
        public bool OnlyOffline
        {
            get
            {
                this.OnAccess();
                // Read as a non-nullable bool, matching the false default given to new attributes.
                return this.RawData.GetValue<bool>(OnlyOfflineProperty);
            }
        }

        /// <summary>
        /// Gets the Numeric [IsNumeric].
        /// </summary>
        /// <value>
        /// The Numeric [IsNumeric] (inner name IsNumeric).
        /// </value>
        public bool IsNumeric
        {
            get
            {
                this.OnAccess();
                // Read as a non-nullable bool, matching the false default given to new attributes.
                return this.RawData.GetValue<bool>(IsNumericProperty);
            }
        }

        /// <summary>
        /// Gets the Length [Length].
        /// </summary>
        /// <value>
        /// The Length [Length] (inner name Length).
        /// </value>
        public int? Length
        {
            get
            {
                this.OnAccess();
                // Length stays nullable here, as in the live object.
                return this.RawData.GetValue<int?>(LengthProperty);
            }
        }
        #endregion
	}
}
