using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object that represents a Matrix 2000 'ModelReplication' business object.
	/// </summary>
	public class ModelReplication : DataObjectBase
	{ 
		#region Fields

		/// <summary>
		/// Child item collection, created lazily on first access and only when this object has an
		/// Id; null means not loaded yet, and the overrides below then skip the children.
		/// </summary>
		private ModelReplicationItems _collModelReplicationItems;

		#endregion
		
		#region Constructors															

		/// <summary>
		/// Instances come from the repository factory, which is why the constructor is not public.
		/// </summary>
		protected internal ModelReplication()
		{
		}
	

		#endregion
		
		#region DataObjectBase members override

		/// <summary>
		/// Gets the identification name of the object, which is equivalent to 'Name' property value
		/// </summary>
		/// <value>The identification name.</value>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string> (NameProperty);
			}
		}

		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get
			{
				return ObjectType;
			}
		}

	    internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return AllDescriptors;
			}
		}

		internal override int InitialCapacity
		{
			get
			{
				// Initial size of the raw data list; it is larger than the eight descriptors,
				// whose indexes run from 1 to 8.
				return 9;
			}
		}
		
		internal override void Cleanup()
		{
			// Dropping the collection reference makes the next access to ModelReplicationItems
			// build and load it again.
			_collModelReplicationItems = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Only an already loaded item collection is invalidated; a collection that was never
		/// loaded has nothing cached.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelReplicationItems != null)
			{
				_collModelReplicationItems.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		/// <summary>
		/// Unloads lazy properties of loaded child items only; nothing is loaded just to free it.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collModelReplicationItems != null)
			{
				_collModelReplicationItems.UnloadLazyProperties(true);
			}
		}

		#endregion

		#region Child objects support
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Insert notifications go to the items collection only when it is already loaded and
			// the new object is a ModelReplicationItem; other types and unloaded collections are
			// ignored.
			if (_collModelReplicationItems != null && notification.ObjectType.ClassTypeEquals(ModelReplicationItem.ObjectType)) {
				_collModelReplicationItems.OnObjectAdded(notification);
			}
		}

		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
			// Conditions are evaluated left to right: the type check comes first, and the
			// ModelReplicationItems getter, which may create the collection, runs only when the
			// collection already exists or initializeCollection is true.
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelReplicationItem.ObjectType) &&
				(_collModelReplicationItems != null || initializeCollection) &&
				ModelReplicationItems.Add(dataObject)) 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// An invalid object counts as success and its children are not visited. This object is
		/// saved first, and only when checked out or new; a failed save stops before any child is
		/// updated.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (Update(throwException) == false) {
						return false;
					}
				} 
				// Children are updated only on a recursive call and only when the item collection
				// was loaded, so unloaded items are never saved here.
				if (recursive && _collModelReplicationItems != null && _collModelReplicationItems.UpdateChilds(recursive, throwException) == false) {
					return false;
				}
			}
			return true;
		}


		#endregion

		#region Parent objects support

		internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is accepted as a match.
			if (parentObject == null) return true;

		    // The parent link is IDModel as seen by the given user, so pending changes of that
		    // user are taken into account.
		    if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
                return true;
		    return false;
		}
	
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Must run after IDModel changes so the object moves to the collection of its new
			// parent.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
		}

		#endregion

		#region History Property

		/// <summary>
		/// Gets the history of the 'ModelReplication' business object identified by this instance.
		/// </summary>
		public ModelReplicationHistories History
		{
			get
			{
				// Each access asks the factory for a history collection bound to this object.
				return Repository.Factory.CreateModelReplicationHistories(Repository, this);
			}
		}


		#endregion
		
		#region Properties
		
		/// <summary>
		/// The 'Name' property represents 'Name' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Property is mandatory.
		/// - Maximum length: '50'.
		/// </summary>
		public string Name
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
			set
			{
                // Validation runs before the value is stored, so a rejected value leaves the old
                // one in place.
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue<string>(NameProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'Description' property represents 'Description' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Maximum length: '200'.
		/// </summary>
		public string Description
		{
			get
			{
				return GetValue<string>(DescriptionProperty);
			}
			set
			{
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue<string>(DescriptionProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'UseExternalFile' property represents 'UseExternalFile' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'Boolean'.
		/// 
		/// - Property is mandatory.
		/// </summary>
		public bool UseExternalFile
		{
			get
			{
				return GetValue<bool>(UseExternalFileProperty);
			}
			set
			{
                ValidatePropertyValue(UseExternalFileProperty, value, "UseExternalFile");
                SetValue<bool>(UseExternalFileProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'ExternalFilename' property represents 'ExternalFilename' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Maximum length: '255'.
		/// </summary>
		public string ExternalFilename
		{
			get
			{
				return GetValue<string>(ExternalFilenameProperty);
			}
			set
			{
                ValidatePropertyValue(ExternalFilenameProperty, value, "ExternalFilename");
                SetValue<string>(ExternalFilenameProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'LastReplicationVariableSetID' property represents 'IDLastReplicationVariableSet' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'ObjectId'.
		/// 
		/// - Ordinal: '5'.
		/// - Property is access to 'public'.
		/// - Property can be updated by instances of the same class.
		/// - Property can be updated by instances inheriting from this class.
		/// - Property can be viewed by other classes.
		/// </summary>
		public ObjectId LastReplicationVariableSetID
		{
			get
			{
				return GetValue<ObjectId> (IDLastReplicationVariableSetProperty);
			}
			internal set
			{
                // Writes the raw id without validation, unlike the public
                // LastReplicationVariableSet setter.
                SetValue(IDLastReplicationVariableSetProperty, value);
			}
		}

		/// <summary>
		/// The 'LastReplicationVariableSet' property represents 'LastReplicationVariableSet' property of 'ModelReplication' business object.
		/// 
		/// Property type: 'ModelReplicationVariableSet'.
		/// 
		/// </summary>
		public ModelReplicationVariableSet LastReplicationVariableSet
		{
			get
			{
                // Resolves the stored id to an object through the repository on every read.
                return ModelReplicationVariableSets.GetOrSelect(
                        Repository, GetValue<ObjectId>(IDLastReplicationVariableSetProperty), true);
			}
			set
			{
                ValidateObjectPropertyValue(IDLastReplicationVariableSetProperty, value, "LastReplicationVariableSet");
                // Assigning null clears the stored id.
                ObjectId id = value != null ? value.Id : null;
                SetValue(IDLastReplicationVariableSetProperty, id);
			}
		}	
			
		/// <summary>
		/// The 'LastVariableInit' property represents 'LastVariableInit' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Maximum length: '255'.
		/// </summary>
		public string LastVariableInit
		{
			get
			{
				return GetValue<string>(LastVariableInitProperty);
			}
			set
			{
                ValidatePropertyValue(LastVariableInitProperty, value, "LastVariableInit");
                SetValue<string>(LastVariableInitProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'LastParmeterFilename' property represents 'LastParmeterFilename' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Maximum length: '255'.
		/// </summary>
		public string LastParmeterFilename
		{
			get
			{
				return GetValue<string>(LastParmeterFilenameProperty);
			}
			set
			{
                ValidatePropertyValue(LastParmeterFilenameProperty, value, "LastParmeterFilename");
                SetValue<string>(LastParmeterFilenameProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'IDModel' property represents 'IDModel' data member of 'ModelReplication' business object.
		/// 
		/// Property data type: 'ObjectId'.
		/// 
		/// - Ordinal: '8'.
		/// - Property is access to 'public'.
		/// - Property is Parent identifier.
		/// - Property is mandatory.
		/// </summary>
		public ObjectId IDModel
		{
			get
			{
				return GetValue<ObjectId>(IDModelProperty);
			}
			set
			{
                ValidatePropertyValue(IDModelProperty, value, "IDModel");
                SetValue<ObjectId>(IDModelProperty, value);
                // Parent change handling runs after the new id is stored, because it reads the id
                // back from the raw data.
                OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// The 'Model' property represents 'Model' property of 'ModelReplication' business object.
		/// 
		/// Property type: 'Model'.
		/// 
		/// </summary>
		public Model Model
		{
			get
			{
                return Models.GetOrSelect(
                        Repository, GetValue<ObjectId>(IDModelProperty), true);
			}
		}	

		#endregion
		
		#region Associations

		/// <summary>
		/// The 'ModelReplicationItems' collection represents one-to-many association between 'ModelReplicationItem' and 'ModelReplication' business objects.
		/// </summary>
		public ModelReplicationItems ModelReplicationItems
		{
			get
			{
                // When Id is null the factory returns null, so an unsaved object exposes a null
                // item collection.
                return EnsureInitialized(ref _collModelReplicationItems, () =>
                {
                    ModelReplicationItems newCollection = null;
                    if (Id != null)
                    {
                        newCollection = Repository.Factory.CreateModelReplicationItems(this, false);
                        // Items are selected by their IDModelReplication value, matched against
                        // this Id as an upper-case string.
                        newCollection.Init(ModelReplicationItem.IDModelReplicationProperty, Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
			}
		}

		#endregion

		#region Public Constants

		/// <summary>
		/// The 'Name' property identifier of the 'ModelReplication' business object.
		/// </summary>
	    public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor ("Name", 1, false, 50);
		/// <summary>
		/// The 'Description' property identifier of the 'ModelReplication' business object.
		/// </summary>
	    public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor ("Description", 2, true, 200);
		/// <summary>
		/// The 'UseExternalFile' property identifier of the 'ModelReplication' business object.
		/// </summary>
	    public static readonly PropertyDescriptor UseExternalFileProperty = new PropertyDescriptor ("UseExternalFile", 3, false, 0);
		/// <summary>
		/// The 'ExternalFilename' property identifier of the 'ModelReplication' business object.
		/// </summary>
	    public static readonly PropertyDescriptor ExternalFilenameProperty = new PropertyDescriptor ("ExternalFilename", 4, true, 255);
		/// <summary>
		/// The 'IDLastReplicationVariableSet' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// </summary>
	    public static readonly PropertyDescriptor IDLastReplicationVariableSetProperty = new PropertyDescriptor("IDLastReplicationVariableSet", 5, true, 0);
		/// <summary>
		/// The 'LastVariableInit' property identifier of the 'ModelReplication' business object.
		/// </summary>
	    public static readonly PropertyDescriptor LastVariableInitProperty = new PropertyDescriptor ("LastVariableInit", 6, true, 255);
		/// <summary>
		/// The 'LastParmeterFilename' property identifier of the 'ModelReplication' business object.
		/// </summary>
	    public static readonly PropertyDescriptor LastParmeterFilenameProperty = new PropertyDescriptor ("LastParmeterFilename", 7, true, 255);
		/// <summary>
		/// The 'IDModel' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// Object Property Type: 'IsBelongsToParent'.
		/// </summary>
	    public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 8, false, 0);

		/// <summary>
		/// The type descriptor of the 'ModelReplication' business object.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor ("ModelReplication", "ModelReplication", IDModelProperty, null);
		/// <summary>
		/// Order follows the descriptor indexes 1 to 8; the descriptors must stay identical to the
		/// private copies in ModelReplicationHistory.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]{NameProperty, DescriptionProperty, UseExternalFileProperty, ExternalFilenameProperty, IDLastReplicationVariableSetProperty, LastVariableInitProperty, LastParmeterFilenameProperty, IDModelProperty};

		#endregion						
		

        #region Defaults

        /// <summary>
        /// Only the mandatory members get defaults: Name is set to an empty string and
        /// UseExternalFile to false; the optional members stay unset.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
              data[NameProperty.Index] = string.Empty;
              data[UseExternalFileProperty.Index] = false;
        }

        #endregion

	}
}
