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
	///<para>
	/// The ProjectVariableRoleValue object holds affectation information concerning a <see cref="ProjectVariable"/> to a <see cref="ProjectRole"/> or a <see cref="ModelRole"/> . It holds 3 informations:<br/>
	/// <ul>
	///    <li>1) the <see cref="ProjectVariable"/> to whom the ProjectVariableRoleValue is attached with a reference ID <see cref="ProjectVariableID"/>, </li>
	///    <li>2) the <see cref="ProjectRole"/> or <see cref="ModelRole"/> to whom the ProjectVariableRoleValue is attached with a reference ID <see cref="ProjectOrModelRoleID"/>, </li>
	///    <li>3) the actual content of the ProjectVariableRoleValue <see cref="Content"/>.</li>
	/// </ul>
	/// </para></summary>
	public class ProjectVariableRoleValue : DataObjectBase
	{
		/// <summary>
		/// The object type for the <see cref="ProjectVariableRoleValue"/> class. This instance provides any information linked to the descriptor and linked to the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectVariableRoleValue ObjectType 
			= ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectVariableRoleValue;

		#region  User code region [UC Properties] ***** DO NOT REMOVE THIS LINE ***** 
		/// <summary>
		/// tells whether this VariableRoleValue object refers to a null or empty role (i.e. this is a default VariableRoleValue object).
		/// </summary>
		public bool IsDefault 
		{
			get 
			{ 
				ObjectId roleId = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				// Both a null ID and ObjectId.Empty count as "no role", so a value whose role was
				// cleared either way is treated as the default value for its variable.
				return roleId == null || roleId == ObjectId.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the ProjectRole referenced by this VariableRoleValue, looked up by its ID.
		/// A role from another repository, or a null role, clears the reference.
		/// </summary>
		public ProjectRole ProjectRole
		{
			get
			{
				ObjectId roleId = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				// The role is looked up by ID on each read rather than cached, so a change to
				// IDRole through ProjectOrModelRole or ProjectOrModelRoleID shows up here at once.
				return ProjectRoles.GetOrSelect(Repository, roleId, true);
			}

			set
			{
				if (value != null)
				{
					// Only a role that belongs to this object's own repository is stored; its ID
					// would not resolve in another repository, so a foreign role clears the
					// reference instead of raising an error.
					if (ReferenceEquals(Repository, value.Repository))
					{
						SetValue(ObjectType.Properties.IDRole, value.Id);
					}
					else
					{
						SetValue<ObjectId>(ObjectType.Properties.IDRole, null );
					}
				}
				else
				{
					// Assigning null clears the role, which turns this object into a default value
					// (see IsDefault).
					SetValue<ObjectId>(ObjectType.Properties.IDRole, null );
				}
			}
		}
        #endregion

		#region [Construction]
        /// <summary>
        /// Represents the default constructor of the ProjectVariableRoleValue class. Should only be used by the framework.
        /// </summary>
		protected internal ProjectVariableRoleValue() 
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
			// Six slots, one per stored property: variable ID, role ID, content ID, content state,
			// protection flag and content.
			get { return 5*0 + 6; }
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
				// The recursive flag is ignored because there are no children to update.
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

			// The parent is always the project variable; the role and the content package are
			// never treated as a parent.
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
		public ProjectVariableRoleValueHistories History
		{
			// A new history collection is created on every read, so callers should keep the result
			// instead of reading the property again in a loop.
			get { return Repository.Factory.CreateProjectVariableRoleValueHistories(Repository, this); }
		}
		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectVariableID"/> property / association of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
        public ObjectId ProjectVariableID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectVariable); }
			internal set {SetValue(ObjectType.Properties.IDProjectVariable, value);}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectVariable"/> association of the <see cref="ProjectVariableRoleValue"/> class.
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

				// A value must always belong to a variable, so a missing variable ID throws
				// instead of returning null.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectVariable");
				}

				return ProjectVariables.GetOrSelect(Repository, id, true);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectVariable, value, "ProjectVariable");
				// The value is validated before the ID is read, so a null is rejected by
				// validation first.
				SetValue(ObjectType.Properties.IDProjectVariable, value.Id);
				// The new parent has to be applied after the ID is stored, because the parent is
				// read back from the raw data.
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectOrModelRoleID"/> property / association of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
        public ObjectId ProjectOrModelRoleID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
			internal set {SetValue(ObjectType.Properties.IDRole, value);}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectOrModelRole"/> association of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
		public ReportingRole ProjectOrModelRole
		{
			// Unlike ProjectRole, this getter accepts both project roles and model roles and does
			// not check which repository the role comes from.
			get { return ReportingRoles.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDRole), true); }
			set 
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "ProjectOrModelRole");
				// A null role is allowed here and clears the reference, which makes the object a
				// default value.
				ObjectId roleId = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDRole, roleId);
			}
		}
		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectContentID"/> property / association of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
        public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set {SetValue(ObjectType.Properties.IDProjectContent, value);}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectContent"/> association of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
			set 
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// A null package stores a null ID, detaching the value from any content package.
				ObjectId newObjectId = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, newObjectId);
			}
		}
		/// <summary>
		/// Gets or sets the value of the <see cref="ProjectContentState"/> property of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			// The state is stored as an int and cast back without a check, so a stored number
			// outside the enum's range comes back as an undefined enum value.
			get { return (ProjectContentState) GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set {
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int) value);
			}
		}
		/// <summary>
		/// Gets or sets the value of the <see cref="IsProjectContentProtected"/> property of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set {
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
		/// <summary>
		/// Gets or sets the value of the <see cref="Content"/> property of the <see cref="ProjectVariableRoleValue"/> class.
		/// </summary>
		public string Content
		{
			get { return GetValue<string>(ObjectType.Properties.Content); }
			set {
				ValidatePropertyValue(ObjectType.Properties.Content, value, "Content");
				SetValue(ObjectType.Properties.Content, value);
			}
		}
		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			// A new setting object is built on every read from the current package, state and
			// protection flag.
			get { return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}
		/// <summary>
		/// Initializes the default values.
		/// </summary>
		/// <param name="data">The data.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// A new object starts with state 0 and unprotected; the IDs and the content keep
			// whatever the data list starts with.
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion
	}
}
