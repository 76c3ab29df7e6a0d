using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Special settings for ReportingPOV
    /// </summary>
    public partial class ReportingPOVSetting : DataObjectBase
    {
        /// <summary>
        /// ID of parent <see cref="BusinessAppLibrary.ReportingTreeItem"/>
        /// </summary>
        /// <value>
        /// Reference to <see cref="BusinessAppLibrary.ReportingFolder.ReportingContentViewerMenuItemID"/> or <see cref="BusinessAppLibrary.ReportingReport.ReportingContentViewerMenuItemID"/>
        /// </value>
        public ObjectId ReportingTreeItemId
        {
            // This returns the raw id, which may be null or empty when no parent has been
            // assigned.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingTreeItem); }
        }

        /// <summary>
        /// Collection of <see cref="BusinessAppLibrary.ReportingTreeItem"/>, since it is the abstract type the value will be of the form <see cref="BusinessAppLibrary.ReportingFolder"/> or <see cref="BusinessAppLibrary.ReportingReport"/>
        /// </summary>
        public DataObjectBase ReportingTreeItem
        {
            // Resolution order is the cache first, then a folder lookup, then a report lookup. A
            // folder therefore wins if both lookups could match the same id. A null or empty id
            // skips all lookups and yields null.
            get
            {
                // The corresponding object (the child side of the association) has a fk
                // to this parent object, a non-nullable parent is expected.
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingTreeItem);

                if (!ObjectId.IsNullOrEmpty(id))
                {
                    //we have both a parent objectid and a parent object-type we can try to check the cache now
                    DataObjectBase tmpParent;
                    // Only objects visible to the current user are taken from the cache. On a
                    // miss, the store is queried directly instead of giving up.
                    if (Repository.Cache.GetObjectIfVisible(CurrentUser, id, out tmpParent, true))
                    {
                        //make sure it's fitting the type of this operation
                        if (tmpParent is ReportingFolder || tmpParent is ReportingReport)
                        {
                            //type ok, fill mandatory reference!
                            return tmpParent;
                        }
                        // A cached object of any type other than folder or report means the stored
                        // reference points at the wrong kind of object. That is treated as a hard
                        // error rather than returning null.
                        if (tmpParent != null)
                        {
                            // The message records the found type, the property, this type and this
                            // object's id so the bad row can be located.
                            throw new RepositoryException(GetType(), "Database inconsistency detected. Unexpected object type {0} found when resolving property {1} of {2} ({3})", tmpParent.GetObjectType(), ObjectType.Properties.IDReportingTreeItem, ObjectType, Id);
                        }
                    }
                    else
                    {
                        //check again, this time without checkout
                        ReportingFolders subReportingFolders = Repository.Factory.CreateReportingFolders(null, true);
                        // The factory may return no collection. In that case the lookup ends and
                        // the getter returns null.
                        if (subReportingFolders != null)
                        {
                            // The collection is restricted to the single id before GetOnlyOne is
                            // asked for a result.
                            subReportingFolders.Init(id);
                            ReportingFolder reportingFolder = subReportingFolders.GetOnlyOne();
                            if (reportingFolder != null)
                            {
                                // A folder match ends the search, so reports are queried only when
                                // no folder has this id.
                                return reportingFolder;
                            }

                            //check again, this time without checkout
                            ReportingReports subReportingReports = Repository.Factory.CreateReportingReports(null, true);
                            if (subReportingReports != null)
                            {
                                subReportingReports.Init(id);
                                // The result may be null when neither a folder nor a report has
                                // this id.
                                return subReportingReports.GetOnlyOne();
                            }
                        }
                    }
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    // The parent must live in the same repository instance. Otherwise the stored
                    // id would refer to an object in another store.
                    if (ReferenceEquals(Repository, value.Repository))
                    {
                        // Folders and reports are stored the same way, by id alone. The getter
                        // tells them apart later by looking the id up again.
                        if (value is ReportingFolder)
                        {
                            SetValue(ObjectType.Properties.IDReportingTreeItem, value.Id);
                        }
                        else if (value is ReportingReport)
                        {
                            SetValue(ObjectType.Properties.IDReportingTreeItem, value.Id);
                        }
                        else
                        {
                            // Any other tree item type is rejected, naming both allowed types in
                            // the error.
                            throw new InconsistentMemberPropertyException(GetType(), InconsistentMemberPropertyException.Property.Type, ObjectType, new ObjectDescriptor[] { ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingFolder }, value.GetObjectType());
                        }
                    }
                    else
                    {
                        // The error reports both repository registration ids so the mismatch can
                        // be traced.
                        throw new InconsistentMemberPropertyException(GetType(), InconsistentMemberPropertyException.Property.Root, ObjectType, Repository.Registration.Id, value.Repository.Registration.Id);
                    }
                }
                else
                {
                    // Assigning null clears the reference. The schema marks it NOT NULL, so the
                    // object must get a parent again before it is stored.
                    SetValue<ObjectId>(ObjectType.Properties.IDReportingTreeItem, null);
                }
            }
        }
    }

    public partial class ReportingPOVSetting
    {

        protected internal ReportingPOVSetting()
        {
        }

        /// <summary>
        /// Object name
        /// </summary>
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        /// <summary>
        /// Get the type of the data object instance
        /// </summary>
        /// <returns>Object type</returns>
        /// <remarks>
        /// Use this instead of Reflection.
        /// </remarks>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Initial capacity of the data record container
        /// </summary>
        internal override int InitialCapacity
        {
            // One slot per stored column. Counting Unique ObjectTypeID, Name, ReportingPOV,
            // ProjectList, ProjectVariable, ReportingPOVLayout, AliasValue, Value, List,
            // ListValue, IsEmpty, IsListEmpty, IsHidden, FormatType, ProjectNameSharedString,
            // ListType and the ReportingTreeItem ref gives 17. Adding a column means raising this
            // number.
            get { return 17; }
        }

        internal override void Cleanup()
        {
            // Only the raw record is invalidated. This type holds no child containers to clear.
            RawData.Invalidate();
        }

        /// <summary>
        /// Sets all child collections to be in a specific state
        /// </summary>
        /// <param name="recursive">if true dives down all child levels as well</param>
        /// <param name="keepPrivateData">if false checkout data will be cleared too, true will leave checkout related data untouched.</param>
        /// <param name="invalidationType">The level of invalidation</param>
        /// <remarks>
        /// Only containers are affected
        /// </remarks>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }


        /// <summary>
        /// Called when a newer child is added to the repository. The child is responsible to inform its parent
        /// such that it can update its internal data structures (e.g. Collections). 
        /// </summary>
        /// <param name="notification">Notification from which the child object can be retrieved.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The child type is read from the notification, but this type keeps no child
            // collections to update.
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }


        /// <summary>
        /// Save the current object state. This transfers the state to the attached container and
        /// optionally to all child containers. The actual data will be stored later on by a explicit
        /// update operation
        /// </summary>
        /// <param name="dataObject">The object that should be added</param>
        /// <param name="initializeCollection">True: The child collection of the child object should be init</param>
        /// <returns>True, if the object has been created successfully, False, otherwise</returns>
        /// <remarks>
        /// Only containers are modified
        /// </remarks>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // No child type is accepted here, so this always reports false.
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Writes happen only when the object is valid and either checked out or new. Every other
        /// case reports success without writing anything, so callers cannot use true to tell a
        /// write from a skip.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write is reported as false only when UpdateData itself returns
                    // false. Whether it throws instead is governed by throwException.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Checks if a given parent is actually the parent of the current object.
        /// </summary>
        /// <param name="user">The user context to use.</param>
        /// <param name="parentObject">Parent of the object. Can be NULL if child is orphan parent.</param>
        /// <returns>True if object is parent of current object. False if object is no legal parent for current object.</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match, because the parent may already have been purged.
            if (parentObject == null)
            {
                return true; //parent was purged
            }
            // The owning parent here is the ReportingPOV, compared by id. It is not the reporting
            // tree item. The comparison reads raw data in the given user's context.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingPOV))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called when the parent of the current object changes. This should only be used with new objects, but not
        /// with objects in the repository itself.
        /// </summary>
        /// <param name="user">The user context to use.</param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent is derived from the ReportingPOV id, matching the test in IsMyParent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingPOV));
        }

        #region Bulk Stuff
        #region BulkSave

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion
        #endregion
    }

    public partial class ReportingPOVSetting
    {
        #region Associations

        #region History
        #region Properties

        /// <summary>
        /// <see cref="BusinessAppLibrary.ReportingPOVSettingHistory"/> assigned via navigation property <see cref="BusinessAppLibrary.ReportingPOVSettingHistories">History</see>.
        /// </summary>
        public ReportingPOVSettingHistories History
        {
            // A new history collection is created on each access, bound to this object as its
            // parent. Keep a reference if it is used repeatedly.
            get { return Repository.Factory.CreateReportingPOVSettingHistories(Repository, this); }
        }
        #endregion Properties
        #endregion History

        #endregion Associations
    }

    /// <summary>
    /// A container for settings to be used for ReportingPOVs
    /// </summary>
    /// <remarks>
    /// <para>Persistency data:</para>
    /// <list>
    /// <item>
    ///    <term>Type</term>
    ///    <description>BusinessApp</description>
    /// </item>
    /// <item>
    ///    <term>Persistency</term>
    ///    <description>MetadataStore</description>
    /// </item>
    /// </list>
    ///
    /// <para>Characteristics:</para>
    /// <list>
    /// <item>
    ///    <term>This is the designtime Object</term>
    ///    <description><see cref="BusinessAppLibrary.ReportingPOVSetting"/></description>
    /// </item>
    /// </list>
    /// <para>Objectmodel:</para>
    /// <list type="table">
    /// <listheader>
    /// <term>Properties</term>
    /// <description>Associations</description>
    /// </listheader>
    /// <item>
    /// <term>
    /// <list type="table">
    /// <listheader>
    /// <term>Type</term>
    /// <description>Descriptor / get / set</description>
    /// </listheader>
    /// <item style="vertical-align:text-top">
    /// <term>Unique ObjectTypeID</term>
    /// <description>OID, BIINT, NOT NULL</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>Name</term>
    /// <description>Name, NVC[64]?, NOT NULL</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ReportingPOV</term>
    /// <description>Prop, BIINT, NOT NULL, non-referential identity</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ProjectList</term>
    /// <description>Head, BIINT, NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ProjectVariable</term>
    /// <description>Head, BIINT, NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ReportingPOVLayout</term>
    /// <description>Head, BIINT, NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>AliasValue</term>
    /// <description>Text, NVC[64], NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>Value</term>
    /// <description>Text, NVC[64], NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>List</term>
    /// <description>Text, NVC[64], NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ListValue</term>
    /// <description>Text, NVC[64], NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>IsEmpty</term>
    /// <description>Flag, BIT, NOT NULL</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>IsListEmpty</term>
    /// <description>Flag, BIT, NOT NULL</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>IsHidden</term>
    /// <description>Flag, BIT, NOT NULL</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>FormatType</term>
    /// <description>Num, I-4, NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ProjectNameSharedString</term>
    /// <description>Head, BIINT, NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ListType</term>
    /// <description>Num, I-4, NULLABLE</description>
    /// </item>
    /// <item style="vertical-align:text-top">
    /// <term>ReportingTreeItem Ref</term>
    /// <description>Ref, BIINT, NOT NULL, REL: IsContainedBy 0..* : 1</description>
    /// </item>
    /// </list></term>
    /// <term>
    /// <list type="table">
    /// <listheader>
    /// <term>Description</term>
    /// <description>Name / OppositeName, Type, SemanticRole[, OppositeSemanticRole]</description>
    /// </listheader>
    /// <item style="vertical-align:text-top">
    /// <term>Out: History</term>
    /// <description>ReportingPOVSettingHistory, OneToMany, Aggregating</description>
    /// </item>
    /// </list></term>
    /// </listheader>
    /// </list>
    /// </remarks>
    public partial class ReportingPOVSetting
    {
        #region Properties

        /// <summary>
        /// Name of the setting
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                // Validation runs before the store, so an invalid name never reaches the record.
                // The schema allows at most 64 characters and no null.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// ID of the owning <see cref="ReportingPOV"/>
        /// </summary>
        public ObjectId IDReportingPOV
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingPOV); }
            set
            {
                // Validated before storing, because the column is NOT NULL and identifies the
                // owner.
                ValidatePropertyValue(ObjectType.Properties.IDReportingPOV, value, "IDReportingPOV");
                SetValue<ObjectId>(ObjectType.Properties.IDReportingPOV, value);
                // Parent bookkeeping runs after the new id is stored, so it sees the new value.
                // Changing the owner of an object already in the repository goes through this path
                // too.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// The owning ReportingPOV
        /// </summary>
        public ReportingPOV ReportingPOV
        {
            // The id is resolved on each access through GetOrSelect, so nothing is cached on this
            // object.
            get { return ReportingPOVs.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingPOV), true); }
        }

        /// <summary>
        /// ID of the referenced <see cref="ProjectList"/>
        /// </summary>
        public ObjectId ProjectListID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectList); }
            // The internal setter writes the id directly, without the validation the ProjectList
            // setter performs.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectList, value); }
        }

        /// <summary>
        /// The referenced project list
        /// </summary>
        public ProjectList ProjectList
        {
            get { return ProjectLists.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectList), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectList, value, "ProjectList");
                // A null object clears the reference, because the column is nullable. Validation
                // runs before the id is written, so a rejected value leaves the old id in place.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectList, id);
            }
        }

        /// <summary>
        /// ID of the referenced <see cref="ProjectVariable"/>
        /// </summary>
        public ObjectId ProjectVariableID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectVariable); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectVariable, value); }
        }

        /// <summary>
        /// The referenced project variable
        /// </summary>
        public ProjectVariable ProjectVariable
        {
            get { return ProjectVariables.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectVariable), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectVariable, value, "ProjectVariable");
                // As with ProjectList, null clears the nullable reference.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectVariable, id);
            }
        }

        /// <summary>
        /// ID of the referenced <see cref="ReportingPOVLayout"/>
        /// </summary>
        public ObjectId ReportingPOVLayoutID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingPOVLayout); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDReportingPOVLayout, value); }
        }

        /// <summary>
        /// The referenced layout
        /// </summary>
        public ReportingPOVLayout ReportingPOVLayout
        {
            get { return ReportingPOVLayouts.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingPOVLayout), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingPOVLayout, value, "ReportingPOVLayout");
                // As with ProjectList, null clears the nullable reference.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDReportingPOVLayout, id);
            }
        }

        /// <summary>
        /// Alias value
        /// </summary>
        public string AliasValue
        {
            get { return GetValue<string>(ObjectType.Properties.AliasValue); }
            set
            {
                // The text columns allow up to 64 characters and may be null.
                ValidatePropertyValue(ObjectType.Properties.AliasValue, value, "AliasValue");
                SetValue<string>(ObjectType.Properties.AliasValue, value);
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            get { return GetValue<string>(ObjectType.Properties.Value); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue<string>(ObjectType.Properties.Value, value);
            }
        }

        /// <summary>
        /// List
        /// </summary>
        public string List
        {
            get { return GetValue<string>(ObjectType.Properties.List); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.List, value, "List");
                SetValue<string>(ObjectType.Properties.List, value);
            }
        }

        /// <summary>
        /// List value
        /// </summary>
        public string ListValue
        {
            get { return GetValue<string>(ObjectType.Properties.ListValue); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ListValue, value, "ListValue");
                SetValue<string>(ObjectType.Properties.ListValue, value);
            }
        }

        /// <summary>
        /// True if the value is empty
        /// </summary>
        public bool IsEmpty
        {
            get { return GetValue<bool>(ObjectType.Properties.IsEmpty); }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsEmpty, value, "IsEmpty");
                SetValue<bool>(ObjectType.Properties.IsEmpty, value);
            }
        }

        /// <summary>
        /// True if the list is empty
        /// </summary>
        public bool IsListEmpty
        {
            get { return GetValue<bool>(ObjectType.Properties.IsListEmpty); }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsListEmpty, value, "IsListEmpty");
                SetValue<bool>(ObjectType.Properties.IsListEmpty, value);
            }
        }

        /// <summary>
        /// True if the setting is hidden
        /// </summary>
        public bool IsHidden
        {
            get { return GetValue<bool>(ObjectType.Properties.IsHidden); }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsHidden, value, "IsHidden");
                SetValue<bool>(ObjectType.Properties.IsHidden, value);
            }
        }

        /// <summary>
        /// Format type
        /// </summary>
        public int? FormatType
        {
            get { return GetValue<int?>(ObjectType.Properties.FormatType); }
            set
            {
                // The value is checked as an int although the property is nullable, since the
                // column accepts null.
                ValidatePropertyValue<int>(ObjectType.Properties.FormatType, value, "FormatType");
                SetValue<int?>(ObjectType.Properties.FormatType, value);
            }
        }

        /// <summary>
        /// ID of the referenced <see cref="ProjectSharedString"/> holding the project name
        /// </summary>
        public ObjectId ProjectNameSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, value); }
        }

        /// <summary>
        /// The referenced shared string holding the project name
        /// </summary>
        public ProjectSharedString ProjectNameSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
                // As with ProjectList, null clears the nullable reference.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, id);
            }
        }

        /// <summary>
        /// List type
        /// </summary>
        public int? ListType
        {
            get { return GetValue<int?>(ObjectType.Properties.ListType); }
            set
            {
                // Checked as an int like FormatType. Null is allowed by the column.
                ValidatePropertyValue<int>(ObjectType.Properties.ListType, value, "ListType");
                SetValue<int?>(ObjectType.Properties.ListType, value);
            }
        }

        #endregion Properties

        /// <summary>
        /// The three flags are NOT NULL columns, so new records start them at false instead of
        /// leaving them unset. Nullable columns get no default.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.IsEmpty.Index] = false;
            data[ObjectType.Properties.IsListEmpty.Index] = false;
            data[ObjectType.Properties.IsHidden.Index] = false;
        }

        /// <summary>
        /// Descriptor of this object type
        /// </summary>
        public static readonly global::ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingPOVSetting ObjectType = ObjectDescriptors.ReportingPOVSetting;
    }
}
