/*
 * Represents a global setting: a named object with a setting type, a setting data type and a
 * string value, all stored through the inherited GetValue and SetValue by GlobalSetting
 * descriptors. Each type reference is offered three ways: as an enum converted from the stored id,
 * as the raw ObjectId, and as an object resolved through GetOrSelect. Its child hooks do nothing,
 * and AddChildObject returns false for every object. PerformUpdate writes data only when the
 * object is valid and is either new or checked out.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common.Database.Common;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Resources;
	
	[Serializable]
	public class GlobalSetting : DataObjectBase
	{
		// Constructors

		#region Constructors

		protected internal GlobalSetting ()
		{}

		#endregion


		// IDataObject interface

		#region IDataObject

		public override String IdentificationName
		{
			get
			{
				// The identification name is the stored Name value.
				return GetValue<String>(ObjectType.Properties.Name);
			}
		}

		#endregion


		// Common properties

		#region CommonProperties
		
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.GlobalSetting ObjectType = ObjectDescriptors.GlobalSetting;
		
		public override ObjectDescriptor GetObjectType ()
		{
			return ObjectType;
		}

		#endregion


		// Abstract and virtual members

		#region AbstractProperties

		internal override Int32 InitialCapacity
		{
			get
			{
				// The same figure GlobalSettingBulkData passes to its base constructor.
				return 5;
			}
		}

		#endregion

		#region VirtualProperties

		protected override Boolean MakeNameUnique
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region AbstractMethods

		internal override void Cleanup ()
		{
            // Cleanup only invalidates RawData and does nothing else.
            RawData.Invalidate ();
		}


		internal override void InvalidateCollections ( Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType )
		{
		}
		
		protected override void FreeChildUnchangedLazyProperties ()
		{
		}
		#endregion

		#region VirtualMethods
		
		internal override void OnChildObjectAdded ( ObjectInsertedNotification notification )
		{
			ObjectDescriptorPacket childObjectType = notification.ObjectTypePacket;
			ObjectDescriptor descriptor = childObjectType.Unwrap ();
		}
		
		internal override void OnChildObjectsInBulkAdded ( ObjectDescriptor childObjectType )
		{
		}

		internal override Boolean AddChildObject ( DataObjectBase dataObject, Boolean initializeCollection )
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType ();
			// Returns false for every object offered as a child.
			return false;
		}
		
		#endregion

		#region PerformUpdate
		
		/// <summary>
		/// Returns false only when UpdateData reports failure. An invalid object, or one that is
		/// neither new nor checked out, counts as success with nothing written.
		/// </summary>
		internal override Boolean PerformUpdate ( Boolean recursive, Boolean throwException, Boolean immediateCheckin )
		{
			if ( IsValid )
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData ( throwException, immediateCheckin ))
					{
						return false;
					}
				}
			}
			return true;
		}
		
		#endregion

		#region ParentChild

		internal override Boolean IsMyParent ( UserDescriptor user, DataObjectBase parentObject )
		{
			// A null parent is the only parent accepted.
			if (parentObject == null)
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged ( UserDescriptor user )
		{
		}

		#endregion
		
		#region BulkData

		internal override void LoadDataFromBulk ( Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
		{
		}
		
		#endregion
		
		// History

		#region History
		
		public GlobalSettingHistories History
		{
			get
			{
				// Each access asks the factory for a histories collection bound to this setting.
				return Repository.Factory.CreateGlobalSettingHistories ( Repository, this );
			}
		}

		#endregion


        // Properties


        // Regular properties

		#region RegularProperties


		public String Name
		{
			get
			{
				return GetValue<String> ( ObjectType.Properties.Name );
			}
			set
			{
				ValidatePropertyValue ( ObjectType.Properties.Name, value, "Name" );
				SetValue<String> ( ObjectType.Properties.Name, value );
			}
		}
		
		#endregion


		// Object properties


		#region ObjectProperties

		public ESettingType SettingTypeEnum
		{ 
			get
			{
				var qResult = GetValue<ObjectId>(ObjectType.Properties.IDSettingType);
				// Only a null id maps to ESettingType.Unknown; an empty id is still passed to
				// Convert.
				if (qResult != null)
				{
					return ExtenderESettingType.Convert(qResult);
				}
				return ESettingType.Unknown;
			}
			set
			{
				// Only the enum's id is stored; reading it back goes through Convert again.
				SetValue<ObjectId>(ObjectType.Properties.IDSettingType, value.Id());
			}
		}
		
		public ObjectId SettingTypeID
		{ 
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDSettingType);
			} 
			internal set 
			{ 
				SetValue<ObjectId>(ObjectType.Properties.IDSettingType, value); 
			}
		}
		
		public SettingType SettingType
		{ 
			get
			{
				var rawValue = GetValue<ObjectId>(ObjectType.Properties.IDSettingType);

				if (ObjectId.IsNullOrEmpty(rawValue))
				{
					// Unlike SettingTypeEnum, this getter throws EmptyMemberPropertyException for
					// a null or empty id instead of returning a default.
					throw new EmptyMemberPropertyException ( GetType (), ObjectType,  Id, "SettingType");
				}

				// Resolves the id through SettingTypes.GetOrSelect with checkTypeConsistency set
				// to true.
				return SettingTypes.GetOrSelect ( Repository, rawValue, true );
			}
			set
			{
				ValidateObjectPropertyValue ( ObjectType.Properties.IDSettingType, value, "SettingType" );
				// ValidateObjectPropertyValue sees the whole object, but only its Id is stored.
				SetValue<ObjectId> ( ObjectType.Properties.IDSettingType, value.Id );
			}
		}
		
		#endregion
		

		#region ObjectProperties

		public ESettingDataType SettingDataTypeEnum
		{ 
			get
			{
				var qResult = GetValue<ObjectId>(ObjectType.Properties.IDSettingDataType);
				// Same rule as SettingTypeEnum: a null id gives Unknown, and any other id goes to
				// ExtenderESettingDataType.Convert.
				if (qResult != null)
				{
					return ExtenderESettingDataType.Convert(qResult);
				}
				return ESettingDataType.Unknown;
			}
			set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDSettingDataType, value.Id());
			}
		}
		
		public ObjectId SettingDataTypeID
		{ 
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDSettingDataType);
			} 
			internal set 
			{ 
				SetValue<ObjectId>(ObjectType.Properties.IDSettingDataType, value); 
			}
		}
		
		public SettingDataType SettingDataType
		{ 
			get
			{
				var rawValue = GetValue<ObjectId>(ObjectType.Properties.IDSettingDataType);

				if (ObjectId.IsNullOrEmpty(rawValue))
				{
					// A null or empty data type id throws instead of being resolved.
					throw new EmptyMemberPropertyException ( GetType (), ObjectType,  Id, "SettingDataType");
				}

				return SettingDataTypes.GetOrSelect ( Repository, rawValue, true );
			}
			set
			{
				ValidateObjectPropertyValue ( ObjectType.Properties.IDSettingDataType, value, "SettingDataType" );
				SetValue<ObjectId> ( ObjectType.Properties.IDSettingDataType, value.Id );
			}
		}
		
		#endregion

		public String Value
		{
			get
			{
				return GetValue<String> ( ObjectType.Properties.Value );
			}
			set
			{
				ValidatePropertyValue ( ObjectType.Properties.Value, value, "Value" );
				SetValue<String> ( ObjectType.Properties.Value, value );
			}
		}


		#region Initializers

		internal override void InitializeDefaultValues ( ArrayList data )
        {			
			// New settings start with an empty string for Name rather than null; no other slot is
			// given a default here.
			data[ObjectType.Properties.Name.Index] = String.Empty;
		}

		#endregion
	}
}
