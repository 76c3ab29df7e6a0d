namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives
    
    using System;
    using System.Collections;
    using System.ComponentModel;
    
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    
    #endregion
    
    /// <summary>
    /// Class definition.
	/// </summary>
	public class ModelDocumentationExcelStep : DataObjectBase
	{
		#region Access Declaration
		
		/// <summary>
		/// The data fields information about this class contents.
		/// </summary>
		public static readonly PropertyDescriptor IDModelDocumentationExcelProperty = new PropertyDescriptor("IDModelDocumentationExcel", 1, false, 0);
		
		/// <summary>
		/// Name has index 2 here, because on the step the parent link holds index 1.
		/// </summary>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		
		/// <summary>
		/// Nullable, with a limit of 255 characters.
		/// </summary>
		public static readonly PropertyDescriptor RangeProperty = new PropertyDescriptor("Range", 4, true, 255);
		
		/// <summary>
		/// Nullable integer with no length limit; null means no group level is set.
		/// </summary>
		public static readonly PropertyDescriptor GroupLevelProperty = new PropertyDescriptor("GroupLevel", 5, true, 0);
		
		/// <summary>
		/// A nullable string with a limit of 255 characters, even though GroupLevel is an integer.
		/// </summary>
		public static readonly PropertyDescriptor PageBreakLevelProperty = new PropertyDescriptor("PageBreakLevel", 6, true, 255);
		
		/// <summary>
		/// Not nullable; InitializeDefaultValues sets false.
		/// </summary>
		public static readonly PropertyDescriptor HasHeaderProperty = new PropertyDescriptor("HasHeader", 7, false, 0);
		
		/// <summary>
		/// Not nullable; InitializeDefaultValues sets false.
		/// </summary>
		public static readonly PropertyDescriptor ConvertToValueProperty = new PropertyDescriptor("ConvertToValue", 8, false, 0);
		
		/// <summary>
		/// Nullable; a step need not point at a project command.
		/// </summary>
		public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 9, true, 0);

		
		/// <summary>
		/// Information about this class.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDocumentationExcelStep","ModelDocumentationExcelStep", IDModelDocumentationExcelProperty);
		
		/// <summary>
		/// Must stay in index order 1 to 9; index 0 is the Id.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
		{

			IDModelDocumentationExcelProperty,
			
			NameProperty,
			
			DescriptionProperty,
			
			RangeProperty,
			
			GroupLevelProperty,
			
			PageBreakLevelProperty,
			
			HasHeaderProperty,
			
			ConvertToValueProperty,
			
			IDProjectCommandProperty,
		};
		
		#endregion
		
		#region Constructor Declaration
		
		/// <summary>
		/// Instance initialization.
		/// </summary>
		protected internal ModelDocumentationExcelStep() : base()
		{
			
		}
		#endregion
		
		#region Meta data methods
		
		/// <summary>
        /// Returns the identification name for this object.
        /// </summary>
        /// <returns>The identification name for this object.</returns>
		public override string IdentificationName
		{
			get
			{
				return GetValue<System.String>(NameProperty); 
			}
		}
		
		/// <summary>
        /// Get the Object type descripton for each data object.
        /// </summary>
		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get
			{
				return ModelDocumentationExcelStep.ObjectType;
			}
		}
		
		/// <summary>
		/// Gets all propery descriptors for this data object.
		/// </summary>
		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return ModelDocumentationExcelStep.AllDescriptors;
			}
		}
		
		/// <summary>
		/// Ten slots: the Id plus nine fields.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				return 10;		
			}
		}

		/// <summary>
		/// Invalidates the raw data.
		/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}

		/// <summary>
        /// Invalidates the child collections
        /// </summary>
        /// <param name="recursive">True if the recursive invalidation is needed.</param>
        /// <param name="keepPrivateData">True if the private data needed for follow up actions should not be destroyed.</param>
        /// <param name="invalidationType">Invalidation type</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {

        }

        /// <summary>
        /// Unloads the unchanged lazy property values.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {

        }
		
        /// <summary>
        /// Handles the ChildObjectAdded notification.
        /// </summary>
        /// <param name="notification">The data notification object.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {

        }
		
        /// <summary>
		/// Adds a data object to the corresponding data container (collection or scalar property).
        /// </summary>
        /// <param name="dataObject">The data object that must be added.</param>
        /// <param name="initializeCollection">True if collection must be initialzed during addition.</param>
        /// <returns>True if data object was added.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Steps have no child collections, so nothing is ever taken in.
			return false;
		}
		
        /// <summary>
		/// Updates this object and all its child objects.
        /// </summary>	
        /// <param name="recursive">Specifies whether of this the childs must be updated as well.</param>
        /// <param name="throwException">True if check needs to thow exception in case of error, false to return null object.</param>
        /// <returns>True if operation succeeded.</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid step returns true without saving anything.
            if (this.IsValid)
            {
				if (IsCheckedout || IsNew)
				{			
					if (!Update(throwException))
					{
						return false;
					}
				}
				
			}
            return true;
        }
		
		/// <summary>
		/// Indicates if this object is in the hierarchy of the given parent object.
		/// </summary>
		/// <param name="user">The user descriptor to use for the check.</param>
		/// <param name="parentObject">The parent object which hierarchy must be checked.</param>
		/// <returns>
		/// True when this object is in the hierarchy, or false otherwise.
		/// </returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
			// A null parent matches every step.
			if (parentObject == null)
			{
				return true;
			}
			// A step belongs to the definition whose Id equals IDModelDocumentationExcel.
			if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDModelDocumentationExcelProperty))
			{
				return true;
			}          
			return false;
		}

		/// <summary>
        /// Notifies this object that 1 parent link has changed.
        /// </summary>
        /// <param name="user">The user descriptor to use for the check.</param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
			ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDModelDocumentationExcelProperty));
			
            return;
        }

		#endregion
		
		#region History
		
		/// <summary>
		/// The collection of history objects.
		/// </summary>
		public ModelDocumentationExcelStepHistories History
		{
			get
			{
				return this.Repository.Factory.CreateModelDocumentationExcelStepHistories(this.Repository, this); 
			}
		}
		#endregion 
		
		#region Access
		
		/// <summary>
		/// Data field 'IDModelDocumentationExcel' indicating...
		/// </summary>		
		public ObjectId IDModelDocumentationExcel
		{
			get 
			{
				return this.GetValue<ObjectId>(IDModelDocumentationExcelProperty);
			}				
			set
			{
				ValidatePropertyValue(IDModelDocumentationExcelProperty, value, "IDModelDocumentationExcel");
				this.SetValue<ObjectId>(IDModelDocumentationExcelProperty, value); 				
				// Parent tracking is updated after the new value is stored, so the step moves to
				// the new definition's collection.
				this.OnObjectParentChanged(CurrentUser);
			}
		}
		
		public ModelDocumentationExcel ModelDocumentationExcel
		{
			get
			{
				// Resolves on every read; returns null when the id is null or empty.
				return ModelDocumentationExcels.GetOrSelect(this.Repository,this.GetValue<ObjectId>(IDModelDocumentationExcelProperty)); 
			}			
		}
		
		/// <summary>
		/// Data field 'Name' indicating...
		/// </summary>		
		public System.String Name
		{
			get 
			{
				return this.GetValue<System.String>(NameProperty);
			}				
			set
			{
				ValidatePropertyValue(NameProperty, value, "Name");
				this.SetValue<System.String>(NameProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'Description' indicating...
		/// </summary>		
		public System.String Description
		{
			get 
			{
				return this.GetValue<System.String>(DescriptionProperty);
			}				
			set
			{
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				this.SetValue<System.String>(DescriptionProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'Range' indicating...
		/// </summary>		
		public System.String Range
		{
			get 
			{
				return this.GetValue<System.String>(RangeProperty);
			}				
			set
			{
				ValidatePropertyValue(RangeProperty, value, "Range");
				this.SetValue<System.String>(RangeProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'GroupLevel' indicating...
		/// </summary>		
		public System.Int32? GroupLevel
		{
			get 
			{
				return this.GetValue<System.Int32?>(GroupLevelProperty);
			}				
			set
			{
				// Validation is done on the underlying Int32, while the stored value may still be
				// null.
				this.ValidatePropertyValue<System.Int32>(GroupLevelProperty, value, "GroupLevel");
				this.SetValue<System.Int32?>(GroupLevelProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'PageBreakLevel' indicating...
		/// </summary>		
		public System.String PageBreakLevel
		{
			get 
			{
				return this.GetValue<System.String>(PageBreakLevelProperty);
			}				
			set
			{
				ValidatePropertyValue(PageBreakLevelProperty, value, "PageBreakLevel");
				this.SetValue<System.String>(PageBreakLevelProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'HasHeader' indicating...
		/// </summary>		
		public System.Boolean HasHeader
		{
			get 
			{
				return this.GetValue<System.Boolean>(HasHeaderProperty);
			}				
			set
			{
				this.ValidatePropertyValue<System.Boolean>(HasHeaderProperty, value, "HasHeader");
				this.SetValue<System.Boolean>(HasHeaderProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'ConvertToValue' indicating...
		/// </summary>		
		public System.Boolean ConvertToValue
		{
			get 
			{
				return this.GetValue<System.Boolean>(ConvertToValueProperty);
			}				
			set
			{
				this.ValidatePropertyValue<System.Boolean>(ConvertToValueProperty, value, "ConvertToValue");
				this.SetValue<System.Boolean>(ConvertToValueProperty, value); 				
			}
		}
		
						
		/// <summary>
		/// Data field 'ProjectCommand' indicating...
		/// </summary>		
		public ObjectId ProjectCommandID
		{
			get 
			{
				return this.GetValue<ObjectId>(IDProjectCommandProperty);
			}
			// Internal and without validation; use ProjectCommand to set it from outside.
			internal set
			{
				this.SetValue<ObjectId>(IDProjectCommandProperty, value); 				
			}
		}
		
		public ProjectCommand ProjectCommand
		{
			get
			{
				return ProjectCommands.GetOrSelect(this.Repository,this.GetValue<ObjectId>(IDProjectCommandProperty)); 
			}
			set
			{
				ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
				// Assigning null clears the command link.
				ObjectId idObject = value != null ? value.Id : null;
				this.SetValue<ObjectId>(IDProjectCommandProperty, idObject); 
			}
		}
		
		
		#endregion
		
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// The three non-nullable value fields get defaults, so a new step never holds null in
			// them.
			data[NameProperty.Index] = string.Empty;
			data[HasHeaderProperty.Index] = false;
			data[ConvertToValueProperty.Index] = false;
		}
	}
}
