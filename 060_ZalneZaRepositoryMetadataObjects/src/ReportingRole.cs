/*
 * Represents a role that belongs to a reporting and owns three child collections that are built on
 * first use: authorization objects, settings and permissions. Each collection field stays null
 * until its public getter first runs. Every hook from the base class (child-added notifications,
 * bulk loads, invalidation, unloading, saving) checks the field for null first, so a collection
 * that was never read is never loaded just to be updated. The parent reporting is held only as an
 * id in the IDProjectOrModel property. The Reporting setter, IsMyParent and OnObjectParentChanged
 * all read or write that same property. Cleanup drops all three fields so the next getter call
 * rebuilds them.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using ZalneZa.Common;
	using ZalneZa.Common.Extenders;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Resources;

	/// <summary>
	/// A role of a reporting, with its authorization objects, settings and permissions.
	/// </summary>
	public class ReportingRole : DataObjectBase, Audit.IRoleAudit
	{
		#region Constructor

		protected internal ReportingRole()
		{
		}

		#endregion

		#region Overridden Methods

		public override string IdentificationName
		{
			// The identification name is the same stored Name property that the Name getter reads.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 8; }
		}

		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		/// <summary>
		/// Setting the fields to null means the next call to a collection getter builds a new
		/// collection instead of reusing the old one.
		/// </summary>
		internal override void Cleanup()
		{
			_collRoleAuthorizationObjects = null;
			_collReportingRoleSettings = null;
			_collRolePermissions = null;
			RawData.Invalidate();
		}

		#endregion

		#region IBusinessObject Methods

		/// <summary>
		/// Passes the same flags to each collection that has already been built; collections never
		/// built are skipped because there is nothing to invalidate.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRoleAuthorizationObjects != null)
				_collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collReportingRoleSettings != null)
				_collReportingRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collRolePermissions != null)
				_collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		/// <summary>
		/// Only collections already built are asked to unload, because calling the public getters
		/// here would create them instead.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRoleAuthorizationObjects != null)
				_collRoleAuthorizationObjects.UnloadLazyProperties(true);
			if (_collReportingRoleSettings != null)
				_collReportingRoleSettings.UnloadLazyProperties(true);
			if (_collRolePermissions != null)
				_collRolePermissions.UnloadLazyProperties(true);
		}

		#endregion

		#region IBusinessComponent Members

		/// <summary>
		/// Routes an insert notification to the one built collection whose member type matches the
		/// unwrapped type, and stops there. If that collection is null, or the type is none of the
		/// three child kinds, the notification is dropped.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor type = notification.ObjectTypePacket.Unwrap();
			if (_collRoleAuthorizationObjects != null && type.Equals(ObjectDescriptors.ReportingRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.OnObjectAdded(notification);
				return;
			}
			if (_collReportingRoleSettings != null && type.Equals(ObjectDescriptors.ReportingRoleSetting))
			{
				_collReportingRoleSettings.OnObjectAdded(notification);
				return;
			}
			if (_collRolePermissions != null && type.Equals(ObjectDescriptors.ReportingRolePermission))
			{
				_collRolePermissions.OnObjectAdded(notification);
				return;
			}
		}

		/// <summary>
		/// A bulk notification carries only the child type and not the rows, so the matching built
		/// collection is invalidated as a whole rather than being given members one by one.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.ReportingRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.Invalidate(false, true);
				return;
			}

			if (_collReportingRoleSettings != null && childObjectType.Equals(ObjectDescriptors.ReportingRoleSetting))
			{
				_collReportingRoleSettings.Invalidate(false, true);
				return;
			}

			if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.ReportingRolePermission))
			{
				_collRolePermissions.Invalidate(false, true);
				return;
			}
		}

		/// <summary>
		/// The null check runs before the getter because of short-circuit evaluation. For example,
		/// with initializeCollection false and no authorization objects built yet, the method
		/// returns false without creating the collection. With initializeCollection true, the
		/// getter builds the collection first and the object is then added to it. Types other than
		/// the three child kinds always return false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor type = dataObject.GetObjectType();
			if (type.Equals(ObjectDescriptors.ReportingRoleAuthorizationObject))
				return (_collRoleAuthorizationObjects != null || initializeCollection) && ReportingRoleAuthorizationObjects.Add(dataObject);
			if (type.Equals(ObjectDescriptors.ReportingRoleSetting))
				return (_collReportingRoleSettings != null || initializeCollection) && ReportingRoleSettings.Add(dataObject);
			if (type.Equals(ObjectDescriptors.ReportingRolePermission))
				return (_collRolePermissions != null || initializeCollection) && ReportingRolePermissions.Add(dataObject);

			return false;
		}

		/// <summary>
		/// Saves this role and then its child collections, stopping at the first failure and
		/// returning false. An object that is not valid is skipped entirely and reported as a
		/// success.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				// The role's own data is written only when it is checked out or new; otherwise
				// only the child collections are saved.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

				if ((_collRoleAuthorizationObjects != null && !_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException, immediateCheckin)))
					return false;

				if (recursive && _collReportingRoleSettings != null && !_collReportingRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;

				if ((_collRolePermissions != null && !_collRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin)))
					return false;
			}

			return true;
		}

		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent's Id is compared with the
		/// reporting id as read for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Uses the reporting id as read for the given user as the new parent id.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

		#endregion

		#region IBulkLoader Members

		/// <summary>
		/// Reading a collection property here builds that collection if needed, but only for child
		/// types that appear in bulkData, so absent types stay unbuilt.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(ReportingRoleAuthorizationObject.ObjectType))
				ReportingRoleAuthorizationObjects.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(ReportingRoleSetting.ObjectType))
				ReportingRoleSettings.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(ReportingRolePermission.ObjectType))
				ReportingRolePermissions.LoadDataFromBulk(bulkData);
		}

		#endregion

		#region Custom initialization

		/// <summary>
		/// Only the name, the content state and the protection flag get defaults; the reporting id,
		/// description, child order and project content keep whatever the array already holds.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// A new histories object is created on every read.
		/// </summary>
		public ReportingRoleHistories History
		{
			get { return Repository.Factory.CreateReportingRoleHistories(Repository, this); }
		}

		public ObjectId ReportingID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
			internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); }
		}

		public Reporting Reporting
		{
			get
			{
				ObjectId oid = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
				// An unset reporting id throws EmptyMemberPropertyException naming Reporting,
				// rather than returning null.
				if (ObjectId.IsNullOrEmpty(oid)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Reporting");
				return Reportings.GetOrSelect(Repository, oid);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Reporting");
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				// Runs after the id is stored, so the parent change is applied from the new
				// reporting id.
				OnObjectParentChanged(CurrentUser);
			}
		}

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

		public double? ChildOrder
		{
			get { return GetValue<double?>(ObjectType.Properties.ChildOrder); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
				SetValue(ObjectType.Properties.ChildOrder, value);
			}
		}

		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
		}

		public ProjectContent ProjectContent
		{
			// Unlike Reporting, this getter does no empty-id check of its own; the lookup decides
			// what an unset content returns.
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// A null content is accepted and clears the stored id.
				ObjectId oid = (value != null ? value.Id : null);
				SetValue(ObjectType.Properties.IDProjectContent, oid);
			}
		}

		public ProjectContentState ProjectContentState
		{
			// The value is stored as an int and cast to the enum on read; the setter writes the
			// int back.
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		internal override ContentPackages.ContentObjectSetting ContentSetting
		{
			// Built again on each read from the current content, state and flag, so it reflects
			// later property changes.
			get { return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		public ReportingRoleAuthorizationObjects ReportingRoleAuthorizationObjects
		{
			get
			{
				// The lambda builds the collection only when this role has an Id, and yields null
				// for a role without one. The collection takes over the partial-load flag and is
				// initialized to select authorization objects whose IDRole equals this role's id
				// in upper-case string form.
				return this.EnsureInitialized(ref _collRoleAuthorizationObjects, () =>
				{
					ReportingRoleAuthorizationObjects coll = null;
						
					if (Id != null)
					{
						coll = Repository.Factory.CreateReportingRoleAuthorizationObjects(this, false);
						coll.IsPartiallyLoaded = IsPartiallyLoaded;
						coll.Init(ReportingRoleAuthorizationObject.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
				}

				return coll;
				}
				);
			}
		}

		public ReportingRoleSettings ReportingRoleSettings
		{
			get
			{
				// Built the same way as the authorization objects, but selects settings by IDRole.
				return this.EnsureInitialized(ref _collReportingRoleSettings, () =>
				{
					ReportingRoleSettings coll = null;
						
					if (Id != null)
					{
						coll = Repository.Factory.CreateReportingRoleSettings(this, false);
						coll.IsPartiallyLoaded = IsPartiallyLoaded;
						coll.Init(ReportingRoleSetting.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
				}

				return coll;
				}
				);
			}
		}

		public ReportingRolePermissions ReportingRolePermissions
		{
			get
			{
				// Built the same way as the other two collections, but selects permissions by
				// IDRole.
				return this.EnsureInitialized(ref _collRolePermissions, () =>
				{
					ReportingRolePermissions coll = null;
						
					if (Id != null)
					{
						coll = Repository.Factory.CreateReportingRolePermissions(this, false);
						coll.IsPartiallyLoaded = IsPartiallyLoaded;
						coll.Init(ReportingRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
				}

				return coll;
				}
				);
			}
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// Descriptor whose Properties supply the keys used by every GetValue and SetValue call in
		/// this class.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingRole ObjectType = ObjectDescriptors.ReportingRole;

		#endregion

		#region Private Fields

		/// <summary>
		/// Backing fields for the three collections; null means a collection was never built or was
		/// dropped by Cleanup.
		/// </summary>
		private ReportingRoleAuthorizationObjects _collRoleAuthorizationObjects;
		private ReportingRoleSettings _collReportingRoleSettings;
		private ReportingRolePermissions _collRolePermissions;

		#endregion

		#region IRoleAudit

		ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel Audit.IRoleAudit.SecurityLevel
		{
			// Roles of a reporting are always audited at the report catalog level.
			get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.ReportCatalog; }
		}

		string Audit.IRoleAudit.SecurityContext
		{
			// Loads the parent reporting, so it throws EmptyMemberPropertyException when no
			// reporting id is set.
			get { return Reporting.Name; }
		}

		Project Audit.IRoleAudit.Project
		{
			get { return Reporting.Project; }
		}

		bool Audit.IRoleAudit.CheckNameChanged(out string previousName)
		{
			// Reports whether Name differs from its earlier value in the raw data, and passes that
			// earlier value out.
			return RawData.CheckValueChanged(ObjectType.Properties.Name, out previousName);
		}

		#endregion

	}
}
