using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object that represents a Matrix 2000 'ModelReplicationItem' business object.
	/// </summary>
	public class ModelReplicationItem : DataObjectBase
	{ 
		#region Fields

		/// <summary>
		/// Parameter collection, created lazily on first access and only when this item has an Id;
		/// null means not loaded.
		/// </summary>
		private ModelReplicationItemParameters _collModelReplicationItemParameters;

		#endregion
		
		#region Constructors															

		/// <summary>
		/// Instances come from the repository factory, which is why the constructor is not public.
		/// </summary>
		protected internal ModelReplicationItem()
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
				// Initial size of the raw data list; it is larger than the six descriptors, whose
				// indexes run from 1 to 6.
				return 7;
			}
		}
		
		internal override void Cleanup()
		{
			// Dropping the collection reference makes the next access to
			// ModelReplicationItemParameters build and load it again.
			_collModelReplicationItemParameters = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelReplicationItemParameters != null)
			{
				_collModelReplicationItemParameters.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collModelReplicationItemParameters != null)
			{
				_collModelReplicationItemParameters.UnloadLazyProperties(true);
			}
		}

		#endregion

		#region Child objects support
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Only parameter insertions reach the collection, and only once it has been loaded.
			if (_collModelReplicationItemParameters != null && notification.ObjectType.ClassTypeEquals(ModelReplicationItemParameter.ObjectType)) {
				_collModelReplicationItemParameters.OnObjectAdded(notification);
			}
		}

		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
			// The type check comes first; the collection getter, which may create the collection,
			// runs only when the collection exists or initializeCollection is true.
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelReplicationItemParameter.ObjectType) &&
				(_collModelReplicationItemParameters != null || initializeCollection) &&
				ModelReplicationItemParameters.Add(dataObject)) 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// An invalid item counts as success and its children are not visited. The item is saved
		/// before its parameters, and a failed save stops before any parameter is updated.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (Update(throwException) == false) {
						return false;
					}
				} 
				if (recursive && _collModelReplicationItemParameters != null && _collModelReplicationItemParameters.UpdateChilds(recursive, throwException) == false) {
					return false;
				}
			}
			return true;
		}


		#endregion

		#region Parent objects support

		internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;

		    // The parent link is IDModelReplication as seen by the given user.
		    if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelReplicationProperty))
                return true;
		    return false;
		}
	
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Must follow any change of IDModelReplication so the item is moved to its new parent.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelReplicationProperty));
		}

		#endregion

		#region History Property

		/// <summary>
		/// Gets the history of the 'ModelReplicationItem' business object identified by this instance.
		/// </summary>
		public ModelReplicationItemHistories History
		{
			get
			{
				return Repository.Factory.CreateModelReplicationItemHistories(Repository, this);
			}
		}


		#endregion
		
		#region Properties
		
		/// <summary>
		/// The 'IDModelReplication' property represents 'IDModelReplication' data member of 'ModelReplicationItem' business object.
		/// 
		/// Property data type: 'ObjectId'.
		/// 
		/// - Ordinal: '1'.
		/// - Property is access to 'public'.
		/// - Property is Parent identifier.
		/// - Property is mandatory.
		/// </summary>
		public ObjectId IDModelReplication
		{
			get
			{
				return GetValue<ObjectId>(IDModelReplicationProperty);
			}
			set
			{
                // The parent id is validated and stored before the change is propagated, since the
                // propagation reads it back.
                ValidatePropertyValue(IDModelReplicationProperty, value, "IDModelReplication");
                SetValue<ObjectId>(IDModelReplicationProperty, value);
                OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// The 'ModelReplication' property represents 'ModelReplication' property of 'ModelReplicationItem' business object.
		/// 
		/// Property type: 'ModelReplication'.
		/// 
		/// </summary>
		public ModelReplication ModelReplication
		{
			get
			{
                return ModelReplications.GetOrSelect(
                        Repository, GetValue<ObjectId>(IDModelReplicationProperty), true);
			}
		}	
			
		/// <summary>
		/// The 'Name' property represents 'Name' data member of 'ModelReplicationItem' business object.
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
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue<string>(NameProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'Description' property represents 'Description' data member of 'ModelReplicationItem' business object.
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
		/// The 'Ordinal' property represents 'Ordinal' data member of 'ModelReplicationItem' business object.
		/// 
		/// Property data type: 'Int32'.
		/// 
		/// - Property is mandatory.
		/// </summary>
		public int Ordinal
		{
			get
			{
				return GetValue<int>(OrdinalProperty);
			}
			set
			{
                ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
                SetValue<int>(OrdinalProperty, value);
			}
		}
			
		
		/// <summary>
		/// The 'Operation' property represents 'Operation' data member of 'ModelReplicationItem' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Maximum length: '5'.
		/// </summary>
		public string Operation
		{
			get
			{
				return GetValue<string>(OperationProperty);
			}
			set
			{
                ValidatePropertyValue(OperationProperty, value, "Operation");
                SetValue<string>(OperationProperty, value);
			}
		}

		/// <summary>
		/// The 'ReplicationItemTypeEnum' property represents 'ReplicationItemTypeEnum' property of 'ModelReplicationItem' business object.
		/// 
		/// Property type: 'EModelReplicationItemType'. <para />
		/// <b>Decoded by 'ModelReplicationItemType' <see cref="ObjectDescriptor"/>, since object id type cannot be provided to that property.
		/// 
		/// - Ordinal: '6'.
		/// - Property is access to 'public'.
		/// - Property is DataObject identifier - determines object type.
		/// </summary>
		public EModelReplicationItemType ReplicationItemTypeEnum
		{
			get
			{
				// A missing type id is reported as Unknown instead of raising an error.
				ObjectId id = GetValue<ObjectId>(IDReplicationItemTypeProperty);
                if (id != null)
                {
                    return ExtenderEModelReplicationItemType.Convert(id);
                }
			    return EModelReplicationItemType.Unknown;
			}
			set
			{
                // Stores the id mapped from the enum value; the object-typed ReplicationItemType
                // getter then resolves that same id.
                SetValue(IDReplicationItemTypeProperty, ExtenderEModelReplicationItemType.Id(value));
			}
		}	
		
		/// <summary>
		/// The 'ReplicationItemTypeID' property represents 'IDReplicationItemType' data member of 'ModelReplicationItem' business object.
		/// 
		/// Property data type: 'ObjectId'.
		/// 
		/// - Ordinal: '6'.
		/// - Property is access to 'public'.
		/// - Property is DataObject identifier - determines object type.
		/// - Property can be viewed by other classes.
		/// - Property can be updated by instances of the same class.
		/// - Property can be updated by instances inheriting from this class.
		/// </summary>
		public ObjectId ReplicationItemTypeID
		{
			get
			{
				return GetValue<ObjectId> (IDReplicationItemTypeProperty);
			}
			internal set
			{
                SetValue(IDReplicationItemTypeProperty, value);
			}
		}

		/// <summary>
		/// The 'ReplicationItemType' property represents 'ReplicationItemType' property of 'ModelReplicationItem' business object.
		/// 
		/// Property type: 'ModelReplicationItemType'. <para />
		/// <b>Decoded by 'ModelReplicationItemType' <see cref="ObjectDescriptor"/>, since object id type cannot be provided to that property.
		/// 
		/// </summary>
		public ModelReplicationItemType ReplicationItemType
		{
			get
			{
                // Unlike ReplicationItemTypeEnum, this getter throws when the type id is null or
                // empty.
                ObjectId id = GetValue<ObjectId>(IDReplicationItemTypeProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReplicationItemType");
                }
                return ModelReplicationItemTypes.GetOrSelect(Repository, id, true);
			}
			set
			{
                ValidateObjectPropertyValue(IDReplicationItemTypeProperty, value, "ReplicationItemType");
                // value.Id is read after validation; a null value is therefore handled only by the
                // validation call.
                SetValue(IDReplicationItemTypeProperty, value.Id);
			}
		}	

		#endregion
		
		#region Associations

		/// <summary>
		/// The 'ModelReplicationItemParameters' collection represents one-to-many association between 'ModelReplicationItemParameter' and 'ModelReplicationItem' business objects.
		/// </summary>
		public ModelReplicationItemParameters ModelReplicationItemParameters
		{
			get
			{
                return EnsureInitialized(ref _collModelReplicationItemParameters, () =>
                {
                    ModelReplicationItemParameters newCollection = null;
                    if (Id != null)
                    {
                        newCollection = Repository.Factory.CreateModelReplicationItemParameters(this, false);
                        // Parameters are selected by their IDReplicationItem value, matched
                        // against this item's Id as an upper-case string.
                        newCollection.Init(ModelReplicationItemParameter.IDReplicationItemProperty, Id.ToString().ToUpper());
                    }
                    return newCollection;
                });
			}
		}

		#endregion

		#region Public Constants

		/// <summary>
		/// The 'IDModelReplication' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// Object Property Type: 'IsBelongsToParent'.
		/// </summary>
	    public static readonly PropertyDescriptor IDModelReplicationProperty = new PropertyDescriptor("IDModelReplication", 1, false, 0);
		/// <summary>
		/// The 'Name' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
	    public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor ("Name", 2, false, 50);
		/// <summary>
		/// The 'Description' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
	    public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor ("Description", 3, true, 200);
		/// <summary>
		/// The 'Ordinal' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
	    public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 4, false, 0);
		/// <summary>
		/// The 'Operation' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
	    public static readonly PropertyDescriptor OperationProperty = new PropertyDescriptor ("Operation", 5, true, 5);
		/// <summary>
		/// The 'IDReplicationItemType' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// </summary>
	    public static readonly PropertyDescriptor IDReplicationItemTypeProperty = new PropertyDescriptor("IDReplicationItemType", 6, false, 0);

		/// <summary>
		/// The type descriptor of the 'ModelReplicationItem' business object.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor ("ModelReplicationItem", "ModelReplicationItem", IDModelReplicationProperty, null);
		/// <summary>
		/// Order follows the descriptor indexes 1 to 6; the descriptors must stay identical to the
		/// private copies in ModelReplicationItemHistory.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]{IDModelReplicationProperty, NameProperty, DescriptionProperty, OrdinalProperty, OperationProperty, IDReplicationItemTypeProperty};

		#endregion						
		

        #region Defaults

        /// <summary>
        /// Name defaults to an empty string and Ordinal to 0; Ordinal is mandatory, so a new item
        /// without an explicit ordinal gets 0.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
              data[NameProperty.Index] = string.Empty;
              data[OrdinalProperty.Index] = 0;
        }

        #endregion

	}
}
