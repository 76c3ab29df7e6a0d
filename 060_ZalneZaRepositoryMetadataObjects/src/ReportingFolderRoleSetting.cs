/*
 * Represents one repository record that ties a reporting folder, a reporting role and a setting to
 * a string value, plus project-content fields. Every property reads or writes a slot in the
 * object's stored data, keyed by an entry in the shared type descriptor's Properties. Reference
 * properties store only the target's id and look the object up on each read through the matching
 * collection's GetOrSelect. Assigning the folder id also re-applies the parent link from the
 * stored value. The object has no child collections, so the child hooks do nothing or refuse, and
 * PerformUpdate writes only when the object is valid and either checked out or new.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ReportingFolderRoleSetting : DataObjectBase
  {
    /// <summary>
    /// Shared descriptor for this type. Its Properties entries are the keys that every accessor
    /// here and in the history class uses, so both read the same slots.
    /// </summary>
    public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolderRoleSetting ObjectType = ObjectDescriptors.ReportingFolderRoleSetting;

    public ReportingFolderRoleSettingHistories History
    {
      get
      {
        // Each read calls the factory again with this repository and this object as the parent,
        // instead of returning a stored instance.
        return this.Repository.Factory.CreateReportingFolderRoleSettingHistories(this.Repository, this);
      }
    }

    public ObjectId IDFolderReport
    {
      get
      {
        return this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport);
      }
      set
      {
        // Validation runs before the write, so a rejected value leaves the stored folder id as it
        // was.
        this.ValidatePropertyValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport, value, "IDFolderReport");
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport, value);
        // Must follow SetValue, because OnObjectParentChanged reads the folder id back from the
        // stored data. This is the only setter here that re-applies the parent link.
        this.OnObjectParentChanged(this.CurrentUser);
      }
    }

    public ReportingFolder FolderReport
    {
      get
      {
        // Unlike ReportingRole there is no empty check, so an unset folder id is passed straight
        // to ReportingFolders.GetOrSelect, which returns null for a null or empty id.
        return ReportingFolders.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport), true);
      }
    }

    public ObjectId ReportingRoleID
    {
      get
      {
        return this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDReportingRole);
      }
      // The internal setter stores the raw id with no validation, while the public ReportingRole
      // setter validates the object first.
      internal set
      {
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDReportingRole, value);
      }
    }

    public ReportingRole ReportingRole
    {
      get
      {
        ObjectId a = this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDReportingRole);
        // The role is required. An unset id throws EmptyMemberPropertyException rather than
        // returning null.
        if (ObjectId.IsNullOrEmpty(a))
          throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ReportingRole");
        return ReportingRoles.GetOrSelect(this.Repository, a, true);
      }
      set
      {
        this.ValidateObjectPropertyValue(ReportingFolderRoleSetting.ObjectType.Properties.IDReportingRole, value, "ReportingRole");
        // Only the referenced object's id is stored. Because value.Id is read directly, a null
        // role cannot be assigned this way.
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDReportingRole, value.Id);
      }
    }

    public ObjectId SettingID
    {
      get
      {
        return this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDSetting);
      }
      internal set
      {
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDSetting, value);
      }
    }

    public Setting Setting
    {
      get
      {
        ObjectId a = this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDSetting);
        // The setting is required in the same way as the role: an empty id throws instead of
        // resolving to null.
        if (ObjectId.IsNullOrEmpty(a))
          throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Setting");
        return Settings.GetOrSelect(this.Repository, a, true);
      }
      set
      {
        this.ValidateObjectPropertyValue(ReportingFolderRoleSetting.ObjectType.Properties.IDSetting, value, "Setting");
        // Only the setting's id is kept; the Setting object is fetched again on the next read.
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDSetting, value.Id);
      }
    }

    public string Value
    {
      get
      {
        return this.GetValue<string>(ReportingFolderRoleSetting.ObjectType.Properties.Value);
      }
      set
      {
        this.ValidatePropertyValue<string>(ReportingFolderRoleSetting.ObjectType.Properties.Value, value, "Value");
        this.SetValue<string>(ReportingFolderRoleSetting.ObjectType.Properties.Value, value);
      }
    }

    public ObjectId ProjectContentID
    {
      get
      {
        return this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDProjectContent);
      }
      internal set
      {
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDProjectContent, value);
      }
    }

    public ProjectContent ProjectContent
    {
      get
      {
        // No empty check, so an unset content id resolves to null through
        // ProjectContents.GetOrSelect.
        return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDProjectContent), true);
      }
      set
      {
        this.ValidateObjectPropertyValue(ReportingFolderRoleSetting.ObjectType.Properties.IDProjectContent, value, "ProjectContent");
        // A null content clears the stored id. This makes the project content an optional
        // reference, unlike the role and the setting.
        ObjectId a = value != null ? value.Id : null;
        this.SetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDProjectContent, a);
      }
    }

    public ProjectContentState ProjectContentState
    {
      get
      {
        // The state is stored as an int and cast back with no range check, so a stored number with
        // no named member still comes back as a ProjectContentState value.
        return (ProjectContentState) this.GetValue<int>(ReportingFolderRoleSetting.ObjectType.Properties.ProjectContentState);
      }
      set
      {
        // The enum is converted to int before both validation and storage, which matches how the
        // getter reads it.
        this.ValidatePropertyValue<int>(ReportingFolderRoleSetting.ObjectType.Properties.ProjectContentState, (int) value, "ProjectContentState");
        this.SetValue<int>(ReportingFolderRoleSetting.ObjectType.Properties.ProjectContentState, (int) value);
      }
    }

    public bool IsProjectContentProtected
    {
      get
      {
        return this.GetValue<bool>(ReportingFolderRoleSetting.ObjectType.Properties.IsProjectContentProtected);
      }
      set
      {
        this.ValidatePropertyValue<bool>(ReportingFolderRoleSetting.ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
        this.SetValue<bool>(ReportingFolderRoleSetting.ObjectType.Properties.IsProjectContentProtected, value);
      }
    }

    internal override ContentPackages.ContentObjectSetting ContentSetting
    {
      get
      {
        // A new value is built on every read from the current content, state and protection flag,
        // and reading it resolves ProjectContent through GetOrSelect.
        return new ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
      }
    }

    protected internal ReportingFolderRoleSetting()
    {
    }

    public override ObjectDescriptor GetObjectType()
    {
      return ReportingFolderRoleSetting.ObjectType;
    }

    internal override int InitialCapacity
    {
      get
      {
        return 8;
      }
    }

    internal override void Cleanup()
    {
      // Cleanup only invalidates the stored data; no child collections exist that would need
      // clearing.
      this.RawData.Invalidate();
    }

    internal override void InitializeDefaultValues(ArrayList data)
    {
      // A new object starts with state 0 and unprotected. The slots for every other property are
      // left untouched.
      data[ReportingFolderRoleSetting.ObjectType.Properties.ProjectContentState.Index] = 0;
      data[ReportingFolderRoleSetting.ObjectType.Properties.IsProjectContentProtected.Index] = false;
    }

    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
    }

    protected override void FreeChildUnchangedLazyProperties()
    {
    }

    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
      // No child collection is updated here; the call only unwraps the notification's type packet.
      ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
    }

    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
    {
    }

    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      dataObject.GetObjectType();
      // Always reports failure, because this type accepts no child objects.
      return false;
    }

    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
    {
      // Example: a valid, checked-out object whose UpdateData fails returns false. An invalid
      // object, or one that is neither checked out nor new, skips UpdateData and returns true
      // without writing anything.
      if (this.IsValid && (this.IsCheckedout || this.IsNew) && !this.UpdateData(throwException, immediateCheckin))
        return false;
      return true;
    }

    internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
    {
      // A null parent counts as a match.
      if (parentObject == null)
        return true;
      // The folder id is read in the given user's view of the data, so the answer depends on that
      // user's values.
      if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport))
        return true;
      return false;
    }

    internal override void OnObjectParentChanged(UserDescriptor user)
    {
      // Passes the folder id, read for the given user, to ApplyParentChanges.
      this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport));
    }

    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
    {
    }
  }
}
