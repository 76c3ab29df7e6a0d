using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Binds a script with a report
    /// </summary>
    public class ReportingReportScript : DataObjectBase
    {
        #region Constructor

        /// <summary>
        /// Not public constructor to ensure the use of a factory
        /// </summary>
        protected internal ReportingReportScript()
        {
        }

        #endregion

        #region Object metadata
        
        /// <summary>
        /// Returns the type descriptor of the object.
        /// </summary>
        /// <returns>The type of the object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            // The descriptor is a single shared static, so every instance reports the same type
            // object, and collections compare against it.
            return ObjectType;
        }

        /// <summary>
        /// Property for describing initial lists capacity
        /// </summary>
        internal override int InitialCapacity
        {
            // Pre-sizes the object's internal lists, so a change here affects allocation but not
            // behaviour.
            get { return 6; }
        }

        /// <summary>
        /// Cleanup resources. Invoke before releases
        /// The result: all object invalidated , next access - null reference
        /// </summary>
        internal override void Cleanup()
        {
            // After this the raw data is invalid, so the object must not be read again; the next
            // access fails instead of returning stale values.
            RawData.Invalidate();
        }

        /// <summary>
        /// Invadlidates collections pointed from object.
        /// </summary>
        /// <param name="recursive">Flag indicates recursive invalidation</param>
        /// <param name="keepPrivateData">Flag indicates protection of references from removing</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Sets all not changed properties to state: unloaded
        /// So, it will requery repository on next access
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Processing of the child object added notification
        /// </summary>
        /// <param name="notification">Notification data</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // In the defintion is parent. NO child
            ObjectDescriptorPacket childObjectTypePacket = notification.ObjectTypePacket;
            // The descriptor is unwrapped but not used, because this object is the parent in its
            // definition and owns no child collections to update.
            ObjectDescriptor childObjectType = childObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Processing of notification about changes of the subordinate objects set
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Add  new or linked the subordinate object (object of slave type) of repository
        /// </summary>
        /// <param name="dataObject">The object</param>
        /// <param name="initializeCollection">It initializes collection in which there was no object</param>
        /// <returns>true if subordinate collection is relevant of change application service</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // This type keeps no child collections, so it always returns false and no subordinate
            // collection is reported as changed.
            ObjectDescriptor relatedObjectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Method of saving data of the object. It is used in CheckIn to save own data of the object
        /// </summary>
        /// <param name="recursive">Perform recursive save</param> 
        /// <param name="throwException">Indicates need to throw exception in case of failure or keep error in library</param>
        /// <param name="immediateCheckin">Flag indicates to check-in immediately</param>
        /// <returns>
        /// True if saved successfully, false in case of failure
        /// </returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // save data
            if (IsValid)
            {
                // logic for checkedout or new objects
                if(IsCheckedout || IsNew)
                {
                    // Only checked-out or new objects are written, and a failed write stops here
                    // with false; an unchanged or invalid object counts as saved and returns true.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true if supplied object is our parent object
        /// </summary>
        /// <param name="user"></param>
        /// <param name="parentObject"></param>
        /// <returns></returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches, so the object may be treated as top level without any
            // check.
            if (parentObject == null)
                return true; //everything can be topLevel (no validation is needed)

            
           // The parent is matched only by comparing its Id with the stored report identifier; the
           // script identifier plays no part.
           if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reaction to changing of context of the parent object. Updates own obtained data from repository
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
             // Uses the report identifier as seen by the given user, so a parent change is applied
             // in that user's context.
             ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport));
        }

        /// <summary>
        /// Load bulk data
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// Metadata of type of object
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReportScript ObjectType = ObjectDescriptors.ReportingReportScript;

        #endregion Object metadata

        #region Relationship properties

        /// <summary>
        ///  Returns history of object
        /// </summary>
        public ReportingReportScriptHistories History
        {
            get
            {
                // A new histories collection is created on every read, so callers should keep the
                // result rather than read History repeatedly.
                return Repository.Factory.CreateReportingReportScriptHistories(this.Repository, this);
            }
        }

        /// <summary>
        /// Identfier of Report
        /// </summary>
        public ObjectId ReportingReportID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDReportingReport);
            }

            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDReportingReport, value);
            }
        }

        /// <summary>
        /// Reporting Report
        /// </summary>
        public ReportingReport ReportingReport
        {
            get
            {
                // The report is required: an empty identifier throws rather than returning null.
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingReport);


                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ReportingReport");

               // Goes through the cache first and loads from the repository only if the report is
               // not visible there.
               return ReportingReports.GetOrSelect(this.Repository, id, true);
                
            }
            set
            {
                // Validation runs before value.Id is read, so a value the validator rejects never
                // reaches the dereference below.
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingReport, value, "ReportingReport");
                SetValue(ObjectType.Properties.IDReportingReport, value.Id);
                // Runs after the new identifier is stored, so the parent change is applied using
                // the new report and not the old one.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Identfier of Script
        /// </summary>
        public ObjectId ReportingScriptID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDReportingScript);
            }

            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDReportingScript, value);
            }
        }

        /// <summary>
        /// Reporting Script
        /// </summary>
        public ReportingScript ReportingScript
        {
            get
            {
                // The script is required, like the report, so an empty identifier throws.
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingScript);


                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ReportingScript");

               return ReportingScripts.GetOrSelect(this.Repository, id, true);
                
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingScript, value, "ReportingScript");
                // Unlike the ReportingReport setter, this does not call OnObjectParentChanged,
                // because the script is not the parent.
                SetValue(ObjectType.Properties.IDReportingScript, value.Id);
            }
        }
        /// <summary>
        /// Identifier of project content (for supporting knowledge package functionality)
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }

            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }
        /// <summary>
        /// Project content (for supporting knowledge package functionality)
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
                // Project content is optional: an empty identifier makes GetOrSelect return null
                // instead of throwing.
                return ProjectContents.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value clears the link by storing a null identifier.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }
        #endregion Relationship properties

        #region Object properties

        /// <summary>
        /// State in project content (for supporting knowledge package functionality)  
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int, so any stored number casts to the enum even when it has no
                // named member.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (Int32)value);
            } 
        }
        /// <summary>
        /// Protection flag for project content (for supporting knowledge package functionality)  
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            } 
        }


        #endregion Object properties

        /// <summary>
        /// Content Setting
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
#pragma warning disable 618
                // Reads ProjectContent, so building the setting can load the project content from
                // the repository.
                return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
#pragma warning restore 618
            }
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Initialize the values that should not be null
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            // Every new object starts with state 0 and unprotected, so these reads never meet a
            // null.
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
