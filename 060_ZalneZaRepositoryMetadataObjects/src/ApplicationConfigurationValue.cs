/*
 * Holds a project-scoped configuration entry (name, description, value and project-content
 * settings) as a live repository object. Typed properties go through GetValue and SetValue keyed
 * by the static ObjectType descriptor. Public setters call ValidatePropertyValue first. Changing
 * IDProject also calls OnObjectParentChanged, which hands the new project id to
 * ApplyParentChanges. The object takes no children: AddChildObject always returns false and the
 * collection hooks do nothing. PerformUpdate writes only when the object is valid and is either
 * checked out or new.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using PostSharp.Patterns.Contracts;

// This class has been generated automatically. Don't modify it. Derive from it, if you do want to custom it.
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationConfigurationValue : DataObjectBase
    {
        protected internal ApplicationConfigurationValue()
        {
        }

		/// <summary>
		/// The object is identified by its Name value.
		/// </summary>
		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity { get { return 8; } }

        /// <summary>
        /// Returns true, asking the base to keep Name unique.
        /// </summary>
        protected override bool MakeNameUnique { get { return true; } }

        internal override void Cleanup()
        {
            // Cleanup consists only of invalidating RawData; there are no child collections to
            // release.
            this.RawData.Invalidate();
        }        

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Only unwraps the notification's type packet; no child is recorded, since this type
            // has no child collections.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Always refuses the child and reports false to the caller.
            dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects, and valid ones that are neither checked out nor new, skip the write
            // and still return true. False comes back only when UpdateData fails.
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

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match, so the check passes when no parent is given.
            if (parentObject == null)
            {
                return true;
            }

            // Compares against IDProject as read for the given user, because RawData values are
            // read per user.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the current IDProject for the user and passes it to ApplyParentChanges. The
            // IDProject setter calls this after SetValue, so the new id is the one applied.
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }		

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
        {
        }

        public ApplicationConfigurationValueHistories History
        {
            // Each access asks the factory for a new history collection bound to this object.
            // Callers that use it repeatedly should keep the returned instance.
            get { return this.Repository.Factory.CreateApplicationConfigurationValueHistories(this.Repository, this); }
        }

        /// <summary>
        /// The order is validate, store, then notify. OnObjectParentChanged reads the stored
        /// IDProject, so notifying before SetValue would apply the old project.
        /// </summary>
        public ObjectId IDProject { get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); } set { ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject"); SetValue(ObjectType.Properties.IDProject, value); this.OnObjectParentChanged(CurrentUser); } }

        public Project Project
        {
            // Resolves the project through Projects.GetOrSelect on every read; only the id is
            // stored here.
            get { return Projects.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); }
        }

        public string Name { get { return GetValue<string>(ObjectType.Properties.Name); } set { ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); SetValue(ObjectType.Properties.Name, value); } }

        public string Description { get { return GetValue<string>(ObjectType.Properties.Description); } set { ValidatePropertyValue(ObjectType.Properties.Description, value, "Description"); SetValue(ObjectType.Properties.Description, value); } }

        public string Value { get { return GetValue<string>(ObjectType.Properties.Value); } set { ValidatePropertyValue(ObjectType.Properties.Value, value, "Value"); SetValue(ObjectType.Properties.Value, value); } }

        /// <summary>
        /// The setter is internal and skips ValidatePropertyValue, unlike the public ProjectContent
        /// setter.
        /// </summary>
        public ObjectId ProjectContentID { get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); } internal set { SetValue(ObjectType.Properties.IDProjectContent, value); } }
        public ProjectContent ProjectContent
        {
            get { return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
            // Stores only the id: a null ProjectContent clears IDProjectContent to null after
            // validation.
            set { ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent"); ObjectId id = value != null ? value.Id : null; SetValue(ObjectType.Properties.IDProjectContent, id); }
        }

        /// <summary>
        /// Kept as an int in storage. Validation and storage both receive the enum converted to
        /// int.
        /// </summary>
        public ProjectContentState ProjectContentState { get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); } set { ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState"); SetValue(ObjectType.Properties.ProjectContentState, (int)value); } }

        public bool IsProjectContentProtected { get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); } set { ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); SetValue(ObjectType.Properties.IsProjectContentProtected, value); } }

        internal override ContentObjectSetting ContentSetting
        {
            // Builds a new ContentObjectSetting on each read from the current content, state and
            // protection flag. The content itself is resolved through ProjectContents.GetOrSelect.
            get { return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }

        /// <summary>
        /// The static field hides the base ObjectType, so every property lookup in this class uses
        /// the ApplicationConfigurationValue descriptor.
        /// </summary>
        public static new readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationConfigurationValue ObjectType = ObjectDescriptors.ApplicationConfigurationValue;

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Defaults are placed by descriptor Index: Name becomes an empty string rather than
			// null, the state becomes 0 and the flag becomes false.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}
}
