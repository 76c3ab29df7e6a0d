/*
 * Holds one application-process record as a list of values indexed by the property descriptors in
 * ObjectType. Setters validate a value and then store it. Reference properties store only an
 * ObjectId and look up the related object again on every read. Setting IDProject calls
 * OnObjectParentChanged, which rereads the project id and passes it to ApplyParentChanges, and
 * IsMyParent compares a candidate parent against that same stored id. PerformUpdate saves only
 * valid objects that are checked out or new, and InitializeDefaultValues gives the non-reference
 * columns their starting values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents an application process in the project.
	/// </summary>
    public class ApplicationProcess : DataObjectBase
    {
        /// <summary>
        /// One shared descriptor for this type; its Properties entries are the keys for every
        /// GetValue and SetValue here, and the history entry class uses the same keys.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ApplicationProcess ObjectType = ObjectDescriptors.ApplicationProcess;

        #region Construction

        protected internal ApplicationProcess()
		{
		}

        #endregion

        #region Overrides

        #region DataObjectBase

        /// <summary>
        /// The identification name is the stored Name value, so renaming the process also changes
        /// how it is identified.
        /// </summary>
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// A fixed capacity value of 16 given to the base class; it does not depend on the object's
        /// data.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 16; }
        }

        /// <summary>
        /// The lazy-data counterpart of InitialCapacity, fixed at 2.
        /// </summary>
        internal override int InitialLazyCapacity
        {
            get { return 2; }
        }

        /// <summary>
        /// Make name property unique (for properties with unique filter, this should be always true
        /// )
        /// </summary>
        protected override bool MakeNameUnique
        {
            get { return true; }
        }

        internal override void Cleanup()
        {
            // Only the raw data is invalidated, because this type keeps no child collections of
            // its own to clear.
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
            var objectType =
                ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var childObjectType = dataObject.GetObjectType();

            return false;
        }

        #endregion

        #region Internal

        /// <summary>
        /// The flag `recursive` is not read here. An object that is invalid, or valid but neither
        /// checked out nor new, is skipped and still returns true. For example, a checked-out
        /// object whose UpdateData returns false (with throwException false) makes this method
        /// return false, and a new object whose update succeeds returns true.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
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

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match, so a check made without a parent accepts this
            // process.
            if (parentObject == null)
                return true;

            // The parent matches only when its Id equals the IDProject value read for the given
            // user, not for CurrentUser.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
                // The project id is read again for the given user, so ApplyParentChanges sees
                // whatever value is stored at call time, including a value just written by the
                // IDProject setter.
                ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }

        /// <summary>
        /// Load lazy properties and collections from bulk data
        /// </summary>
        /// <param name="bulkData">Typeless collection of bulk data. Each key denote object type and value are loaded data</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        #endregion

        #region Public members

        public ApplicationProcessHistories History
        {
            // A new history collection is made through the factory on each read, so callers that
            // iterate more than once should keep the returned reference.
            get { return Repository.Factory.CreateApplicationProcessHistories(Repository, this); }
        }
				public ObjectId IDProject
        {
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set
            {
                // The value is validated before it is stored, so a rejected value leaves the old
                // project id in place. The parent-change call comes after SetValue so that it
                // reads the new id.
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Gets the Project.
        /// </summary>
        public Project Project
        {
            get { 
                    // The project is looked up from the stored id on every read; this object keeps
                    // no reference to the Project itself.
                    return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true);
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
				public string Category
        {
			get { return GetValue<string>(ObjectType.Properties.Category); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.Category, value, "Category");
				SetValue(ObjectType.Properties.Category, value);
            }
        }
				public ObjectId NameProjectSharedStringID
        {
			get { return GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString); }
			// This internal setter writes the id without calling ValidatePropertyValue, unlike the
			// public object-typed setter below.
			internal set { SetValue(ObjectType.Properties.IDNameProjectSharedString, value); }
        }

        public ProjectSharedString NameProjectSharedString
        {
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString), true); }
			set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDNameProjectSharedString, value, "NameProjectSharedString");
				// Assigning null stores a null id, which removes the link; otherwise only the
				// object's Id is kept.
				SetValue(ObjectType.Properties.IDNameProjectSharedString, value != null ? value.Id : null);
            }
        }
				public ObjectId DescProjectSharedStringID
        {
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString); }
			internal set { SetValue(ObjectType.Properties.IDDescProjectSharedString, value); }
        }

        public ProjectSharedString DescProjectSharedString
        {
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString), true); }
			set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDescProjectSharedString, value, "DescProjectSharedString");
				// Works the same way as the name shared string: null stores a null id, and any
				// other value stores its Id.
				SetValue(ObjectType.Properties.IDDescProjectSharedString, value != null ? value.Id : null);
            }
        }
				public string EngineVersion
        {
			get { return GetValue<string>(ObjectType.Properties.EngineVersion); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.EngineVersion, value, "EngineVersion");
				SetValue(ObjectType.Properties.EngineVersion, value);
            }
        }
				public string RuntimeVersion
        {
			get { return GetValue<string>(ObjectType.Properties.RuntimeVersion); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.RuntimeVersion, value, "RuntimeVersion");
				SetValue(ObjectType.Properties.RuntimeVersion, value);
            }
        }
				public int Version
        {
			get { return GetValue<int>(ObjectType.Properties.Version); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.Version, value, "Version");
				SetValue(ObjectType.Properties.Version, value);
            }
        }
				public int DescriptorType
        {
			get { return GetValue<int>(ObjectType.Properties.DescriptorType); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.DescriptorType, value, "DescriptorType");
				SetValue(ObjectType.Properties.DescriptorType, value);
            }
        }
				public int DefinitionType
        {
			get { return GetValue<int>(ObjectType.Properties.DefinitionType); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.DefinitionType, value, "DefinitionType");
				SetValue(ObjectType.Properties.DefinitionType, value);
            }
        }
				public bool? IsNewProcess
        {
			get { return GetValue<bool?>(ObjectType.Properties.IsNewProcess); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.IsNewProcess, value, "IsNewProcess");
				SetValue(ObjectType.Properties.IsNewProcess, value);
            }
        }
				public ObjectId ProjectContentID
        {
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }

        public ProjectContent ProjectContent
        {
			// ContentSetting reads this property, so every ContentSetting access also runs this
			// lookup.
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
			set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// The link is held only by id, so ProjectContent reflects whatever object the
				// repository returns for that id when it is read.
				SetValue(ObjectType.Properties.IDProjectContent, value != null ? value.Id : null);
            }
        }
				public ProjectContentState ProjectContentState
        {
			// The state is stored as an int and cast on read. C# does not check the cast, so a
			// stored number with no matching enum member comes back as an undefined enum value.
			// The default 0 reads as whichever member has value 0.
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
            {
                // Both validation and storage use the int form, so the stored type matches the
                // GetValue<int> in the getter.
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
				public ObjectId ProcessKey
        {
			get { return GetValue<ObjectId>(ObjectType.Properties.ProcessKey); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.ProcessKey, value, "ProcessKey");
				SetValue(ObjectType.Properties.ProcessKey, value);
            }
        }
				public string Descriptor
        {
			get { return GetValue<string>(ObjectType.Properties.Descriptor); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.Descriptor, value, "Descriptor");
				SetValue(ObjectType.Properties.Descriptor, value);
            }
        }
				public string Definition
        {
			get { return GetValue<string>(ObjectType.Properties.Definition); }
			set
            {
                ValidatePropertyValue(ObjectType.Properties.Definition, value, "Definition");
				SetValue(ObjectType.Properties.Definition, value);
            }
        }


        #endregion

        #region Internal

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // A new ContentObjectSetting is built on each read from three current property
                // values, and the ProjectContent lookup runs again each time.
                return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);            }
        }

        #endregion

        internal override void InitializeDefaultValues(ArrayList data)
        {
			// Only these nine columns get defaults. The reference ids, ProcessKey, IsNewProcess,
			// Descriptor and Definition keep whatever the list already holds, so the string and
			// number getters start from empty or zero rather than from missing values.
			data[ObjectType.Properties.Name.Index] = String.Empty;
			data[ObjectType.Properties.Category.Index] = String.Empty;
			data[ObjectType.Properties.EngineVersion.Index] = String.Empty;
			data[ObjectType.Properties.RuntimeVersion.Index] = String.Empty;
			data[ObjectType.Properties.Version.Index] = 0;
			data[ObjectType.Properties.DescriptorType.Index] = 0;
			data[ObjectType.Properties.DefinitionType.Index] = 0;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			// The protection flag starts as false, which matches the non-nullable bool read by
			// IsProjectContentProtected.
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
