using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// An instance of this object type represents the old state of a <see cref="ModelAttributeTable"/> object which was changed or deleted.
	/// </summary>
	///
	/// <remarks>
	/// An instance of this class cannot be initialized manually, so there are no accessible constructors.<br/>
	/// An instance of a history object will be initialized and returned by <see cref="DataObjectBase.GetOldState"/> of an <see cref="ModelAttributeTable"/> object,<br/>
	/// by <see cref="ModelAttributeTableHistories" /> or other methods.
	/// </remarks>
    public class ModelAttributeTableHistory : HistoryBase
	{
		#region Members
		#region Property Descriptors
		/// <summary>
		/// The property descriptor of the property "Name" from collection "History of ModelAttributeTable" with inner name "Name", Index = 1, Type = String, Size = 30.
		/// </summary>
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 30);
		
		/// <summary>
		/// The property descriptor of the property "Description" from collection "History of ModelAttributeTable" with inner name "Description", Index = 2, Type = String, Size = 200, NULL = True.
		/// </summary>
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		
		/// <summary>
		/// The property descriptor of the property "IDModel" from collection "History of ModelAttributeTable" with inner name "IDModel", Index = 3, Type = ObjectId.
		/// </summary>
		private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 3, false, 0);
		#endregion	
		#endregion
		
		#region Constructors
        /// <summary>
        /// Only internal code can construct this; callers get instances through the history
        /// collections.
        /// </summary>
        internal ModelAttributeTableHistory(DataObjectBase parent) : base(parent)
        {
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets the Name [Name].
        /// </summary>
        /// <value>
        /// The Name [Name] (inner name Name).
        /// </value>
        /// <remarks>
        /// Max. Length = 30.
        /// </remarks>
        public string Name
        {
            get
            {
                // OnAccess runs before every read so that the base class can prepare the data
                // before RawData is read.
                this.OnAccess();
                // These descriptors are private copies that use the same indexes as
                // ModelAttributeTable, so the history rows line up with the live object.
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
        /// Max. Length = 200.
        /// </remarks>
        public string Description
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(DescriptionProperty);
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
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelProperty);
            }
        }
        #endregion
	}
}
