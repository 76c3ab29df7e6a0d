/*
 * Defines the repository object for a reporting script language, a record with a name, a
 * description and an integer Enum value. The properties read and write raw-data slots through the
 * ObjectType descriptor. The object takes no children and has no parent reference, and saving
 * follows the same valid and checked-out-or-new check as the other objects.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp.Aspects;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ReportingScriptLanguage

	public class ReportingScriptLanguage : DataObjectBase
	{
		#region Singletons

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingScriptLanguage ObjectType = ObjectDescriptors.ReportingScriptLanguage;

		#endregion

		#region Constructors

		protected internal ReportingScriptLanguage()
		{
		}

		#endregion

		#region DataObjectBase Members

		#region Object Identification

		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		#endregion

		#region Type and Storage

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 4; }
		}

		#endregion

		#region Cleanup

		/// <summary>
		/// Invalidates the raw data; no child collections exist to release.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		#endregion

		#region Collection initialization

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		#endregion

		#region CRUD

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var userTypeChildDataBase = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

        /// <summary>
        /// Returns false for any object, so languages never accept children.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			#region Object childs

			var userTypeChildDataBase = dataObject.GetObjectType();

			#endregion

			return false;
		}

		/// <summary>
		/// Writes only a valid object that is checked out or new. False comes back only when
		/// UpdateData fails; every other case returns true.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
			return true;
		}

		#endregion

		#region Support for automatic parent reflection

		/// <summary>
		/// Only a null parent matches, because a language stores no parent id to compare against.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Left empty because no parent id exists to apply.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		#endregion

		#region Other methods

		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion

		#endregion

		#region Object - members

		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Plain integer kept in its own slot, validated before it is stored.
		/// </summary>
		public int Enum
		{
			get { return GetValue<int>(ObjectType.Properties.Enum); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
				SetValue(ObjectType.Properties.Enum, value);
			}
		}

		#endregion
		#region Object - create, add, remove

		/// <summary>
		/// A new language starts with an empty Name and Enum 0; Description keeps whatever the list
		/// already holds.
		/// </summary>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Enum.Index] = 0;
		}

		#endregion
	}

	#endregion
}
