using System;
using System.Collections.Generic;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents an object of the <see cref="ObjectType"/> type.
	/// <para>Holds the value of a <see cref="ProjectVariable"/> for a user or group, referenced by <see cref="AuthorizationObjectID"/>.</para></summary>
	public class ProjectVariableValue : DataObjectBase
	{
		/// <summary>
        /// Sets the content value atomically.
        /// </summary>
        /// <param name="value"> The new value of this property</param>
		public void SetContentAtom(string value)
		{
			// The content is written in one atomic step rather than through the Content setter,
			// with an empty string passed as the fallback value.
			SetValueAtomically(ObjectType.Properties.Content, value, string.Empty);
		}

		/// <summary>
		/// The object type for the <see cref="ProjectVariableValue"/> class. This instance provides any information linked to the descriptor and linked to the <see cref="ProjectVariableValue"/> class.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectVariableValue ObjectType 
			= ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectVariableValue;
		#region [Construction]
        /// <summary>
        /// Represents the default constructor of the ProjectVariableValue class. Should only be used by the framework.
        /// </summary>
		protected internal ProjectVariableValue() 
		{
		}
		#endregion

		#region [Methods]

		/// <summary>
		/// Returns the descriptor relevant to this object.
		/// </summary>
		/// <returns>The descriptor relevant to this object.</returns>
		public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// The initial capacity of the in-memory list of data for loaded from a retrieve operation.
		/// </summary>
		internal override int InitialCapacity
		{
			// Three slots, one per stored property: user or group ID, variable ID and content.
			get { return 5*0 + 3; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 5*0 + 1; }
		}

		internal override void Cleanup()
		{
			// Only the raw property data is discarded; this object has no child collections to
			// release.
			RawData.Invalidate(); 
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}
	
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Unwrap object type
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// This object never holds child objects, so an added child is always refused with
			// false.
			dataObject.GetObjectType();
			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Only an object that is valid and either checked out or new is written; otherwise
			// nothing is sent and the call still reports success.
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!UpdateData(throwException, immediateCheckin))
				{
					return false;
				}
			}
			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				// A null parent matches every object, so a query without a parent is not filtered
				// out.
				return true;
			}

			// The parent is always the project variable, never the user or group that owns the
			// value.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectVariable))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The parent ID is read through the given user's view of the raw data, so a pending
			// change by that user is used instead of the stored value.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectVariable));		
		}

		/// <summary>
		/// Load object data from its data packet (without loading the object). This method is used after a bulk of objects was loaded from the service, and the data packets are pre-fetched from bulk.
		/// </summary>
		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		/// <summary>
		/// Gets the History associated with this object.
		/// </summary>
		public ProjectVariableValueHistories History
		{
			// A new history collection is created on every read, so callers should keep the result
			// instead of reading it again in a loop.
			get { return Repository.Factory.CreateProjectVariableValueHistories(Repository, this); }
		}
		/// <summary>
		/// Gets or sets the value of the <see cref="AuthorizationObjectID"/> property / association of the <see cref="ProjectVariableValue"/> class.
		/// </summary>
        public ObjectId AuthorizationObjectID
		{
			// The user or group ID is stored in the IDUser property, so groups share that column
			// with users.
			get { return GetValue<ObjectId>(ObjectType.Properties.IDUser); }
			internal set {SetValue(ObjectType.Properties.IDUser, value);}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="AuthorizationObject"/> association of the <see cref="ProjectVariableValue"/> class.
		/// </summary>
		/// <value>The <see cref="AuthorizationObject" /> association.</value>
		/// <exception cref="System.ArgumentNullException">value parameter is null</exception>
		/// <exception cref="InforamException">&quot;value&quot; is not a valid object of the type expected</exception>
		/// <exception cref="EmptyMemberPropertyException">ID property is empty</exception>
		public AuthorizationObject AuthorizationObject
		{
			get 
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDUser);

				// A value must always belong to a user or group, so a missing ID throws instead of
				// returning null.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}

				return AuthorizationObjects.GetOrSelect(Repository, id, true);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDUser, value, "AuthorizationObject");
				// Changing the owner does not call OnObjectParentChanged, because the owner is not
				// the parent object.
				SetValue(ObjectType.Properties.IDUser, value.Id);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectVariableID"/> property / association of the <see cref="ProjectVariableValue"/> class.
		/// </summary>
        public ObjectId ProjectVariableID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectVariable); }
			internal set {SetValue(ObjectType.Properties.IDProjectVariable, value);}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectVariable"/> association of the <see cref="ProjectVariableValue"/> class.
		/// </summary>
		/// <value>The <see cref="ProjectVariable" /> association.</value>
		/// <exception cref="System.ArgumentNullException">value parameter is null</exception>
		/// <exception cref="InforamException">&quot;value&quot; is not a valid object of the type expected</exception>
		/// <exception cref="EmptyMemberPropertyException">ID property is empty</exception>
		public ProjectVariable ProjectVariable
		{
			get 
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectVariable);

				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectVariable");
				}

				return ProjectVariables.GetOrSelect(Repository, id, true);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectVariable, value, "ProjectVariable");
				SetValue(ObjectType.Properties.IDProjectVariable, value.Id);
				// The new parent has to be applied after the ID is stored, because the parent is
				// read back from the raw data.
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="Content"/> property of the <see cref="ProjectVariableValue"/> class.
		/// </summary>
		public string Content
		{
			get { return GetValue<string>(ObjectType.Properties.Content); }
			set {
				ValidatePropertyValue(ObjectType.Properties.Content, value, "Content");
				SetValue(ObjectType.Properties.Content, value);
			}
		}
		/// <summary>
		/// Initializes the default values.
		/// </summary>
		/// <param name="data">The data.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}
		#endregion
	}
}
