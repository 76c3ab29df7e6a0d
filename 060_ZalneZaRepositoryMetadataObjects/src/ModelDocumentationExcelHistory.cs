namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System;
    using System.Data;

    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata;
    
    #endregion
    
    /// <summary>
    /// Class definition.
	/// </summary>
	public class ModelDocumentationExcelHistory : HistoryBase
	{
		#region Access
		
		/// <summary>
		/// The data fields information about this class contents.
		/// </summary>
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
		
		/// <summary>
		/// Index, nullability and length must match the same descriptor in ModelDocumentationExcel,
		/// or history rows are read at the wrong slots.
		/// </summary>
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		
		/// <summary>
		/// Index 3, nullable, with a limit of 255 characters, as on the live object.
		/// </summary>
		private static readonly PropertyDescriptor DestinationFilenameProperty = new PropertyDescriptor("DestinationFilename", 3, true, 255);
		
		/// <summary>
		/// Index 4, nullable, with a limit of 255 characters.
		/// </summary>
		private static readonly PropertyDescriptor TemplatenameProperty = new PropertyDescriptor("Templatename", 4, true, 255);
		
		/// <summary>
		/// Index 5, not nullable: every history row keeps the owning model.
		/// </summary>
		private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 5, false, 0);
		
		/// <summary>
		/// Index 6, nullable; a history row can hold no SQL list.
		/// </summary>
		private static readonly PropertyDescriptor IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 6, true, 0);
		#endregion
		
		#region Constructor Declaration
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ModelDocumentationExcelHistory"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		internal ModelDocumentationExcelHistory(DataObjectBase parent) :base(parent)
		{
			
		}		
		#endregion
		
		#region Access

		//
		// Summary:
		//     Returns the value associated with the 'Name' property.
		public System.String Name
		{
			get 
			{
				// OnAccess runs before each raw read, so that data needed by the getter is there
				// first.
				this.OnAccess();
				return this.RawData.GetValue<System.String>(NameProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'Description' property.
		public System.String Description
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(DescriptionProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'DestinationFilename' property.
		public System.String DestinationFilename
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(DestinationFilenameProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'Templatename' property.
		public System.String Templatename
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(TemplatenameProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'IDModel' property.
		public ObjectId IDModel
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(IDModelProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'IDModelSQLList' property.
		public ObjectId IDModelSQLList
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(IDModelSQLListProperty);
			}
		}

		#endregion
	}
}
