using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Report alias.
	/// </summary>
	public class ReportingAlias : DataObjectBase
	{
		#region CTOR
		
		protected internal ReportingAlias() : base()
		{
		}
		
		#endregion

		#region Meta-Properties

		/// <summary>
		/// Static reference object of this class, used by the API for accessing metadata in a static way.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ReportingAlias ObjectType = ObjectDescriptors.ReportingAlias;

		/// <summary>
		/// Returns the <see cref="ObjectDescriptor"/> that is associated with the <see cref="DataObjectBase"/>.
		/// </summary>
		/// <returns>The object descriptor who has created this class instance.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		
		#endregion
		
		#region Cache

		/// <summary>
		/// Called from API to get an initial capacity for underlying raw data arraylist.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				// The raw data array starts with room for three entries.
				return 3;
			}
		}

		/// <summary>
		/// Called from API when we need to release the memory (raw data) taken by this instance (e.g. on cache release).
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

	#region Invalidate

		/// <summary>
		/// Called from API when this object has changed and the underlying collections needs to be refreshed.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// DO NOTHING
		}
		
		/// <summary>
		/// Called from API when we need free all unchanged lazy loaded properties of contained objects *recursively* (e.g. on cache release).
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			// DO NOTHING
		}

	#endregion

	#endregion

		#region Collection insert
		
		/// <summary>
		/// Called from API after a contained object was saved, so that we can add a notification up the tree.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// No notification is passed up the tree here; the packet is only unwrapped.
			notification.ObjectTypePacket.Unwrap();
		}
		
		/// <summary>
		/// Called from API when a bulk object has been added to a child collection, so that we can add a notification up the tree.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

	#region Insert

		/// <summary>
		/// Called from API during add operation in order to search for a special child collection and add the child object.
		/// </summary>
		/// <param name="dataObject">The data object being added.</param>
		/// <param name="initializeCollection">Indicates that the child collections should be initialized.</param>
		/// <returns>True or false depending on if the child object is accepted.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor descriptor = dataObject.GetObjectType();

			// Child objects are never accepted.
			return false;
		}

	#endregion

	#endregion
	
		#region Save

		/// <summary>
		/// Called from API to perform an update of the raw data for the current object.
		/// </summary>
		/// <param name="recursive">Recursive update indicator.</param>
		/// <param name="throwException">Indicates if any exceptions should be thrown to the app.</param>
		/// <param name="immediateCheckin">Checks in the contained objects if the parent might change their state.</param>
		/// <returns>true for a successful operation; false otherwise.</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Writes only when the object is valid and either new or checked out; every other case
			// returns true without writing.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		#endregion
		
		#region Save-load related

		/// <summary>
		/// Called from API when the notification is received, to check if the sender is actually my parent (regardless of the related object).
		/// </summary>
		/// <param name="user">User descriptor.</param>
		/// <param name="parentObject">The parent.</param>
		/// <returns>True or false depending on is the parent is correctly recognized or not.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as a match. Otherwise the parent must be the referenced
			// report, not the project alias.
			if (parentObject == null)
				return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting))
				return true;
			return false;
		}
		
		/// <summary>
		/// Called from API when we a parent changed notification is received. All parents must be re-obtained on next calls.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The report id acts as the parent id for this alias.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting));
		}
		
		/// <summary>
		/// Gets invoked by the API during (any) Load methods in order to populate data for this object.
		/// </summary>
		/// <param name="bulkData">Data from which data needs to make use of to populate current object.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets all versions of this instance.
		/// </summary>
		public ReportingAliasHistories History
		{
			get
			{
				// A new history collection is created on every access.
				return Repository.Factory.CreateReportingAliasHistories(Repository, this);
			}
		}

		/// <summary>
		/// The referenced project alias.
		/// </summary>
		
		public ObjectId ProjectAliasID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias);
			}
			internal set
			{
				this.SetValue(ObjectType.Properties.IDProjectAlias, value);
			}
		}

		/// <summary>
		/// <para>The referenced project alias.</para>
		/// </summary>
		/// <exception cref="EmptyMemberPropertyException">The property is not set properly.</exception>
		public ProjectAlias ProjectAlias
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// Throws when the id is empty. Check ProjectAliasID first to avoid the
					// exception.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectAlias");
				}
				return ProjectAliass.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectAlias, value, "ProjectAlias");
				// The project alias is a plain reference, not the parent, so no parent change is
				// applied here, unlike Reporting.
				this.SetValue(ObjectType.Properties.IDProjectAlias, value.Id);
			}
		}
		
	#region Properties-Lookup
		
		/// <summary>
		/// The referenced report.
		/// </summary>
		
		public ObjectId ReportingID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDReporting);
			}
			internal set
			{
				this.SetValue(ObjectType.Properties.IDReporting, value);
			}
		}

		/// <summary>
		/// <para>The referenced report.</para>
		/// </summary>
		/// <exception cref="EmptyMemberPropertyException">The property is not set properly.</exception>
		public Reporting Reporting
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReporting);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// Throws when the id is empty. A non-empty id can still yield null if the
					// report is not visible.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Reporting");
				}
				return Reportings.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDReporting, value, "Reporting");
				this.SetValue(ObjectType.Properties.IDReporting, value.Id);
				// The report is the parent, so parent changes are applied after the new id is
				// stored.
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion

	#endregion

		#region Defaults

		/// <summary>
		/// Sets default values to each property of this object.
		/// </summary>
		/// <param name="data">Raw-data array representation, null if no data was loaded.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}

		#endregion
	}
}
