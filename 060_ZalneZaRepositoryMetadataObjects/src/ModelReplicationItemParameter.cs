using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object that represents a Matrix 2000 'ModelReplicationItemParameter' business object.
	/// </summary>
	public class ModelReplicationItemParameter : DataObjectBase
	{ 
		#region Constructors															

		/// <summary>
		/// Leaf object: it has no child collections, so the collection-related overrides below do
		/// nothing.
		/// </summary>
		protected internal ModelReplicationItemParameter()
		{
		}
	

		#endregion
		
		#region DataObjectBase members override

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
				// Initial size of the raw data list; it is larger than the three descriptors,
				// whose indexes run from 1 to 3.
				return 4;
			}
		}
		
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		#endregion

		#region Child objects support
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		}

		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
			// Parameters never accept children.
			return false;
		}

		/// <summary>
		/// Only this object is saved, when it is valid and checked out or new; there are no
		/// children to visit.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (Update(throwException) == false) {
						return false;
					}
				} 
			}
			return true;
		}


		#endregion

		#region Parent objects support

		internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;

            // The parent link is IDReplicationItem as seen by the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDReplicationItemProperty))
                return true;
            return false;
		}
	
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDReplicationItemProperty));
		}

		#endregion

		#region History Property

		/// <summary>
		/// Gets the history of the 'ModelReplicationItemParameter' business object identified by this instance.
		/// </summary>
		public ModelReplicationItemParameterHistories History
		{
			get
			{
				return Repository.Factory.CreateModelReplicationItemParameterHistories(Repository, this);
			}
		}


		#endregion
		
		#region Properties
		
		/// <summary>
		/// The 'IDReplicationItem' property represents 'IDReplicationItem' data member of 'ModelReplicationItemParameter' business object.
		/// 
		/// Property data type: 'ObjectId'.
		/// 
		/// - Ordinal: '1'.
		/// - Property is access to 'public'.
		/// - Property is Parent identifier.
		/// - Property is mandatory.
		/// </summary>
		public ObjectId IDReplicationItem
		{
			get
			{
				return GetValue<ObjectId>(IDReplicationItemProperty);
			}
			set
			{
                // The parent id is validated and stored before the change is propagated, since the
                // propagation reads it back.
                ValidatePropertyValue(IDReplicationItemProperty, value, "IDReplicationItem");
                SetValue<ObjectId>(IDReplicationItemProperty, value);
                OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// The 'ReplicationItem' property represents 'ReplicationItem' property of 'ModelReplicationItemParameter' business object.
		/// 
		/// Property type: 'ModelReplicationItem'.
		/// 
		/// </summary>
		public ModelReplicationItem ReplicationItem
		{
			get
			{
                return ModelReplicationItems.GetOrSelect(
                        Repository, GetValue<ObjectId>(IDReplicationItemProperty), true);
			}
		}	
			
		/// <summary>
		/// The 'Ordinal' property represents 'Ordinal' data member of 'ModelReplicationItemParameter' business object.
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
		/// The 'Value' property represents 'Value' data member of 'ModelReplicationItemParameter' business object.
		/// 
		/// Property data type: 'String'.
		/// 
		/// - Maximum length: '2000'.
		/// </summary>
		public string Value
		{
			get
			{
				return GetValue<string>(ValueProperty);
			}
			set
			{
                ValidatePropertyValue(ValueProperty, value, "Value");
                SetValue<string>(ValueProperty, value);
			}
		}

		#endregion

		#region Public Constants

		/// <summary>
		/// The 'IDReplicationItem' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// Object Property Type: 'IsBelongsToParent'.
		/// </summary>
	    public static readonly PropertyDescriptor IDReplicationItemProperty = new PropertyDescriptor("IDReplicationItem", 1, false, 0);
		/// <summary>
		/// The 'Ordinal' property identifier of the 'ModelReplicationItemParameter' business object.
		/// </summary>
	    public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 2, false, 0);
		/// <summary>
		/// The 'Value' property identifier of the 'ModelReplicationItemParameter' business object.
		/// </summary>
	    public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor ("Value", 3, true, 2000);

		/// <summary>
		/// The type descriptor of the 'ModelReplicationItemParameter' business object.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor ("ModelReplicationItemParameter", "ModelReplicationItemParameter", IDReplicationItemProperty, null);
		/// <summary>
		/// Order follows the descriptor indexes 1 to 3; keep it in step with
		/// ModelReplicationItemParameterHistory.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]{IDReplicationItemProperty, OrdinalProperty, ValueProperty};

		#endregion						
		

        #region Defaults

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
              // Ordinal is the only default, set to 0; Value and IDReplicationItem stay unset.
              data[OrdinalProperty.Index] = 0;
        }

        #endregion

	}
}
