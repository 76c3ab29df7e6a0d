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
	public class ModelDocumentationExcel : DataObjectBase
	{
		#region Member Declaration
		

		/// <summary>
		/// Built on first read of ModelDocumentationExcelSteps and set back to null by Cleanup, so
		/// a null here means the steps were never loaded, not that there are none.
		/// </summary>
		private ModelDocumentationExcelSteps _collModelDocumentationExcelSteps;				
		#endregion
		
		#region Access Declaration
		
		/// <summary>
		/// The data fields information about this class contents.
		/// </summary>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
		
		/// <summary>
		/// The PropertyDescriptor arguments are name, index, whether null is allowed and a length
		/// limit; Description may be null and holds at most 200 characters.
		/// </summary>
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		
		/// <summary>
		/// Nullable, with a limit of 255 characters.
		/// </summary>
		public static readonly PropertyDescriptor DestinationFilenameProperty = new PropertyDescriptor("DestinationFilename", 3, true, 255);
		
		/// <summary>
		/// Nullable, with a limit of 255 characters, like DestinationFilename.
		/// </summary>
		public static readonly PropertyDescriptor TemplatenameProperty = new PropertyDescriptor("Templatename", 4, true, 255);
		
		/// <summary>
		/// Not nullable. The ObjectDescriptor names this field as the parent link, so the model
		/// that owns the definition is decided by this value.
		/// </summary>
		public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 5, false, 0);
		
		/// <summary>
		/// Nullable and with no length limit; a definition need not point at an SQL list.
		/// </summary>
		public static readonly PropertyDescriptor IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 6, true, 0);

		
		/// <summary>
		/// Information about this class.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDocumentationExcel","ModelDocumentationExcel", IDModelProperty);
		
		/// <summary>
		/// Its order follows the descriptor indexes 1 to 6. Index 0 is left to the Id that
		/// CreateMember reads through DataObjectBase.IdProperty.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
		{

			NameProperty,
			
			DescriptionProperty,
			
			DestinationFilenameProperty,
			
			TemplatenameProperty,
			
			IDModelProperty,
			
			IDModelSQLListProperty,
		};
		
		#endregion
		
		#region Constructor Declaration
		
		/// <summary>
		/// Instance initialization.
		/// </summary>
		protected internal ModelDocumentationExcel() : base()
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
				return ModelDocumentationExcel.ObjectType;
			}
		}
		
		/// <summary>
		/// Gets all propery descriptors for this data object.
		/// </summary>
		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return ModelDocumentationExcel.AllDescriptors;
			}
		}
		
		/// <summary>
		/// Seven slots: the Id at index 0 and the six fields at indexes 1 to 6.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				return 7;		
			}
		}

		/// <summary>
		/// Releases the child collections and invalidates the raw data.
		/// </summary>
		internal override void Cleanup()
		{
			// Only the field is dropped; the collection is not invalidated here, and the next read
			// of ModelDocumentationExcelSteps builds it again.
			this._collModelDocumentationExcelSteps = null;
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
			// If the steps were never loaded there is nothing to invalidate, and reading the
			// property here would load them for no reason.
			if (this._collModelDocumentationExcelSteps != null)
            {
                this._collModelDocumentationExcelSteps.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Unloads the unchanged lazy property values.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
			// Checks the field, not the property, so that unloading never triggers a load.
			if (this._collModelDocumentationExcelSteps != null)
            {
                this._collModelDocumentationExcelSteps.UnloadLazyProperties(true);
            }
        }
		
        /// <summary>
        /// Handles the ChildObjectAdded notification.
        /// </summary>
        /// <param name="notification">The data notification object.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
			// If the collection was never loaded the notification is dropped, because a later load
			// reads the new step anyway.
			if (this._collModelDocumentationExcelSteps != null)
            {
                if ((notification.ObjectType.ClassTypeEquals(ModelDocumentationExcelStep.ObjectType)))
                {
                    this._collModelDocumentationExcelSteps.OnObjectAdded(notification);
                    return;
                }
            }
        }
		
        /// <summary>
		/// Adds a data object to the corresponding data container (collection or scalar property).
        /// </summary>
        /// <param name="dataObject">The data object that must be added.</param>
        /// <param name="initializeCollection">True if collection must be initialzed during addition.</param>
        /// <returns>True if data object was added.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDocumentationExcelStep.ObjectType))
			{			
				// When the collection is not loaded and initializeCollection is false the child is
				// not added and the method returns false. When initializeCollection is true the
				// property loads the collection first.
				if (this._collModelDocumentationExcelSteps != null || initializeCollection)
				{
					return this.ModelDocumentationExcelSteps.Add(dataObject);
				}
			}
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
            // An invalid object returns true without saving, so this counts as success and not as
            // failure.
            if (this.IsValid)
            {
				// Only checked-out or new objects are written; the others go straight on to their
				// children.
				if (IsCheckedout || IsNew)
				{			
					if (!Update(throwException))
					{
						return false;
					}
				}
				
				// Children are saved after the parent, so a new definition exists before its steps
				// are written. Steps that were never loaded are skipped.
				if (recursive && this._collModelDocumentationExcelSteps != null)
				{				
					if (!this._collModelDocumentationExcelSteps.UpdateChilds(recursive, throwException))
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
			// A null parent matches every object, so an unfiltered query takes all definitions.
			if (parentObject == null)
			{
				return true;
			}
			if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDModelProperty))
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
			// Changing IDModel moves the object under another model, so the parent bookkeeping has
			// to follow the new value.
			ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDModelProperty));
			
            return;
        }

		#endregion
		
		#region History
		
		/// <summary>
		/// The collection of history objects.
		/// </summary>
		public ModelDocumentationExcelHistories History
		{
			get
			{
				// Each read asks the factory again, so callers should keep the result instead of
				// reading History in a loop.
				return this.Repository.Factory.CreateModelDocumentationExcelHistories(this.Repository, this); 
			}
		}
		#endregion 
		
		#region Access
		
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
		/// Data field 'DestinationFilename' indicating...
		/// </summary>		
		public System.String DestinationFilename
		{
			get 
			{
				return this.GetValue<System.String>(DestinationFilenameProperty);
			}				
			set
			{
				ValidatePropertyValue(DestinationFilenameProperty, value, "DestinationFilename");
				this.SetValue<System.String>(DestinationFilenameProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'Templatename' indicating...
		/// </summary>		
		public System.String Templatename
		{
			get 
			{
				return this.GetValue<System.String>(TemplatenameProperty);
			}				
			set
			{
				ValidatePropertyValue(TemplatenameProperty, value, "Templatename");
				this.SetValue<System.String>(TemplatenameProperty, value); 				
			}
		}
		
		/// <summary>
		/// Data field 'IDModel' indicating...
		/// </summary>		
		public ObjectId IDModel
		{
			get 
			{
				return this.GetValue<ObjectId>(IDModelProperty);
			}				
			set
			{
				ValidatePropertyValue(IDModelProperty, value, "IDModel");
				this.SetValue<ObjectId>(IDModelProperty, value); 				
				// Parent tracking is refreshed right after the new id is stored; if these two
				// lines swap, the old parent would be used.
				this.OnObjectParentChanged(CurrentUser);
			}
		}
		
		public Model Model
		{
			get
			{
				// Resolves the id on every read. GetOrSelect returns null for a null or empty id.
				return Models.GetOrSelect(this.Repository,this.GetValue<ObjectId>(IDModelProperty)); 
			}			
		}
		
						
		/// <summary>
		/// Data field 'ModelSQLList' indicating...
		/// </summary>		
		public ObjectId ModelSQLListID
		{
			get 
			{
				return this.GetValue<ObjectId>(IDModelSQLListProperty);
			}
			// The setter is internal and skips validation; public code should go through
			// ModelSQLList.
			internal set
			{
				this.SetValue<ObjectId>(IDModelSQLListProperty, value); 				
			}
		}
		
		public ModelSQLList ModelSQLList
		{
			get
			{
				return ModelSQLLists.GetOrSelect(this.Repository,this.GetValue<ObjectId>(IDModelSQLListProperty)); 
			}
			set
			{
				ValidateObjectPropertyValue(IDModelSQLListProperty, value, "ModelSQLList");
				// Assigning null clears the link, which IDModelSQLListProperty allows since it is
				// nullable.
				ObjectId idObject = value != null ? value.Id : null;
				this.SetValue<ObjectId>(IDModelSQLListProperty, idObject); 
			}
		}
		
		
		public ModelDocumentationExcelSteps ModelDocumentationExcelSteps
		{
			get
			{
				// The factory runs on first access. A definition without an Id gets null, so
				// callers must check for null before they use the steps.
				return this.EnsureInitialized<ModelDocumentationExcelSteps>(ref this._collModelDocumentationExcelSteps, delegate() 
				{ 
					ModelDocumentationExcelSteps list = null;
					if (this.Id != null)
					{
						list = this.Repository.Factory.CreateModelDocumentationExcelSteps(this, false);
						// Steps are selected by their parent id, written with
						// ToString().ToUpper().
						list.Init(ModelDocumentationExcelStep.IDModelDocumentationExcelProperty, this.Id.ToString().ToUpper());
						
					}
					return list; 
				});
			}
		}
		
		#endregion
		
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name is not nullable, so a new definition starts with an empty string rather than
			// null.
			data[NameProperty.Index] = string.Empty;
		}
	}
}
