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
	public class ModelDocumentationExcelStepHistory : HistoryBase
	{
		#region Access
		
		/// <summary>
		/// The data fields information about this class contents.
		/// </summary>
		private static readonly PropertyDescriptor IDModelDocumentationExcelProperty = new PropertyDescriptor("IDModelDocumentationExcel", 1, false, 0);
		
		/// <summary>
		/// The indexes must match the descriptors in ModelDocumentationExcelStep, because history
		/// rows share the same layout.
		/// </summary>
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		
		/// <summary>
		/// Index 4, nullable, with a limit of 255 characters.
		/// </summary>
		private static readonly PropertyDescriptor RangeProperty = new PropertyDescriptor("Range", 4, true, 255);
		
		/// <summary>
		/// Index 5, nullable; read as Int32?, so old rows without a group level give null.
		/// </summary>
		private static readonly PropertyDescriptor GroupLevelProperty = new PropertyDescriptor("GroupLevel", 5, true, 0);
		
		/// <summary>
		/// Index 6, a nullable string with a limit of 255 characters.
		/// </summary>
		private static readonly PropertyDescriptor PageBreakLevelProperty = new PropertyDescriptor("PageBreakLevel", 6, true, 255);
		
		/// <summary>
		/// Index 7, not nullable; read as a plain Boolean.
		/// </summary>
		private static readonly PropertyDescriptor HasHeaderProperty = new PropertyDescriptor("HasHeader", 7, false, 0);
		
		/// <summary>
		/// Index 8, not nullable; read as a plain Boolean.
		/// </summary>
		private static readonly PropertyDescriptor ConvertToValueProperty = new PropertyDescriptor("ConvertToValue", 8, false, 0);
		
		/// <summary>
		/// Index 9, nullable.
		/// </summary>
		private static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 9, true, 0);
		#endregion
		
		#region Constructor Declaration
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ModelDocumentationExcelStepHistory"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		internal ModelDocumentationExcelStepHistory(DataObjectBase parent) :base(parent)
		{
			
		}		
		#endregion
		
		#region Access

		//
		// Summary:
		//     Returns the value associated with the 'IDModelDocumentationExcel' property.
		public ObjectId IDModelDocumentationExcel
		{
			get 
			{
				// OnAccess runs before every raw read, as in the other history getters.
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(IDModelDocumentationExcelProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'Name' property.
		public System.String Name
		{
			get 
			{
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
		//     Returns the value associated with the 'Range' property.
		public System.String Range
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(RangeProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'GroupLevel' property.
		public System.Int32? GroupLevel
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.Int32?>(GroupLevelProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'PageBreakLevel' property.
		public System.String PageBreakLevel
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(PageBreakLevelProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'HasHeader' property.
		public System.Boolean HasHeader
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.Boolean>(HasHeaderProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'ConvertToValue' property.
		public System.Boolean ConvertToValue
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<System.Boolean>(ConvertToValueProperty);
			}
		}
		
		//
		// Summary:
		//     Returns the value associated with the 'IDProjectCommand' property.
		public ObjectId IDProjectCommand
		{
			get 
			{
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(IDProjectCommandProperty);
			}
		}

		#endregion
	}
}
