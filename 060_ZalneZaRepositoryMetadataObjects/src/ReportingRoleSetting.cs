/*
 * Represents one setting value assigned to a reporting role. It has no child collections, so its
 * child hooks are empty or always return false, and saving writes only its own row. The owning
 * role is tracked by the IDRole property: the IDRole setter stores the id and then calls
 * OnObjectParentChanged, which reads the same property back to apply the new parent. IsMyParent
 * compares parents against that same property. The referenced role, setting, project content and
 * history are looked up on demand from the stored ids.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ReportingRoleSettingDescriptor = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingRoleSetting;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ReportingRoleSetting : DataObjectBase
	{
		#region Properties

		public static readonly ReportingRoleSettingDescriptor ObjectType = ObjectDescriptors.ReportingRoleSetting;

		#endregion

		#region Constructors

		protected internal ReportingRoleSetting()
		{
		}

		#endregion

		#region Life cycle management

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 7; }
		}

		/// <summary>
		/// With no child collections, cleanup only invalidates the raw data.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
	    InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();

			return false;
		}

		/// <summary>
		/// Skips objects that are not valid and reports success. Otherwise it writes its data only
		/// when checked out or new, and returns false if that write fails.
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

		#region Parent

		/// <summary>
		/// A null parent always matches; otherwise the parent's Id must equal IDRole as read for
		/// the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		#endregion

	  /// <summary>
	  /// Does nothing, because this object has no children to fill from bulk data.
	  /// </summary>
	  internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#region Custom section

        /// <summary>
        /// A new histories object is created on each read.
        /// </summary>
        public ReportingRoleSettingHistories History
		{
			get
			{
                    return Repository.Factory.CreateReportingRoleSettingHistories(Repository, this);
			}
		}

        public ObjectId IDRole
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
            }
            set
            {
                // IDRole is validated and stored before OnObjectParentChanged runs, because that
                // method reads the stored value back. ReportingRoleSettings.Add sets this property
                // on new members, so they take on the collection's owner this way.
                ValidatePropertyValue(ObjectType.Properties.IDRole, value);
                SetValue(ObjectType.Properties.IDRole, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ReportingRole Role
        {
            get
            {
                // Unlike Setting, this getter does no empty-id check; the lookup decides what an
                // unset role returns.
                return ReportingRoles.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDRole));
            }
        }

        public ObjectId SettingID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDSetting);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDSetting, value);
            }
        }

        public Setting Setting
        {
            get
            {
                ObjectId memberId = GetValue<ObjectId>(ObjectType.Properties.IDSetting);

                // An unset setting id throws EmptyMemberPropertyException naming Setting.
                if (ObjectId.IsNullOrEmpty(memberId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                }

                return Settings.GetOrSelect(Repository, memberId);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value);

                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }
        
        public string Value
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value);
              
                SetValue(ObjectType.Properties.Value, value);
            }
        }      

        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }
        
        public ProjectContent ProjectContent
        {
            get
            {
            return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value);

                // A null content is accepted and clears the stored id.
                ObjectId id = value == null ? null : value.Id;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        public ProjectContentState ProjectContentState
        {
            get
            {
            // The value is stored as an int and cast to the enum on read.
            return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int) value);
                
                SetValue(ObjectType.Properties.ProjectContentState, (int) value);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value);
                
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

		internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Built again on each read from the current content values.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

		/// <summary>
		/// Only the content state and the protection flag get defaults. IDRole, IDSetting and Value
		/// keep whatever the array holds, and ReportingRoleSettings.Add fills IDRole afterwards.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{

                    data[ObjectType.Properties.ProjectContentState.Index] = 0;
                    data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

        #endregion
	}
}
