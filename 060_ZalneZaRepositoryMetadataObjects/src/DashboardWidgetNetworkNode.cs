/*
 * Stores one node of a dashboard widget network as a repository data object: a parameter name, an
 * orientation, a child order, project content details and two parent links, one to the network and
 * one to a widget. Each property reads and writes a slot of the object's raw data through GetValue
 * and SetValue, keyed by the static ObjectType descriptor, and public setters validate the value
 * before storing it. Setting either parent reference stores the new ID and then calls
 * OnObjectParentChanged, which applies both parent IDs again. The node has no child collections,
 * so the invalidation, unload, notification, child-add and bulk-load hooks do nothing, and an
 * update writes only the node's own data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PostSharp.Aspects;

using ZalneZa.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class
        DashboardWidgetNetworkNode : DataObjectBase
    {
        protected internal
            DashboardWidgetNetworkNode()
        {
        }

        #region IObject Members

        public override ObjectDescriptor
            GetObjectType()
        {
            return ObjectType;
        }

        #endregion

        #region Object Life-Cycle

        internal override int
            InitialCapacity
        {
            get
            {
                return 9;
            }
        }


        internal override void
            Cleanup()
        {
            // Only the raw data is invalidated, because the node keeps no cached child collection
            // to drop, unlike a network that also clears its node collection.
            RawData.Invalidate();
        }

        /// <summary>
        /// Left empty because the node owns no collections, so there is nothing to pass a recursive
        /// invalidation on to.
        /// </summary>
        internal override void
            InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }
        #endregion

        #region Unload support

        protected override void
            FreeChildUnchangedLazyProperties()
        {
        }
        #endregion

        #region Notification support

        /// <summary>
        /// No child type is accepted by a node, so insert notifications are not forwarded to any
        /// collection.
        /// </summary>
        internal override void
            OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var childType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void
            OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        #endregion

        #region Child objects support

        internal override bool
            AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Returns false for every object, whatever its type, telling the caller that the node
            // took no child.
            var objectType = dataObject.GetObjectType();
            return false;
        }
        #endregion

        #region Action Overrides

        internal override bool
            PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object is skipped and still reports success; the recursive flag changes
            // nothing here because there are no children to update.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write of the node's own data returns false at once, so the caller
                    // sees the update as failed.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #region MyParent

        internal override bool
            IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match, so a check made without a specific parent passes.
            if (parentObject == null)
            {
                return true;
            }

            // The node has two parents, and matching either ID is enough. Example: for a node
            // whose widget ID equals the Id of widget W, the network test fails, the widget test
            // passes, and the method returns true.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardWidgetNetwork))
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardWidget))
            {
                return true;
            }

            return false;
        }

        internal override void
            OnObjectParentChanged(UserDescriptor user)
        {
            // Both parent IDs are applied on every change, network first and then widget, so
            // changing only the widget link also applies the network link again.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardWidgetNetwork));
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboardWidget));
        }

        #endregion

        #region BulkLoad

        /// <summary>
        /// Empty because no child objects of a node are loaded in bulk.
        /// </summary>
        internal override void
            LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        /// <summary>
        /// History of current object
        /// </summary>
        public DashboardWidgetNetworkNodeHistories
            History
        {
            get
            {
                // A new histories object is built by the factory on each read and is not cached on
                // the node.
                return Repository.Factory.CreateDashboardWidgetNetworkNodeHistories(Repository, this);
            }
        }

        /// <summary>
        /// Dashboard Widget Network parent
        /// </summary>
        public ObjectId
            DashboardWidgetNetworkID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboardWidgetNetwork);
            }
            // The internal setter stores the ID directly, with no validation and no parent-change
            // call, unlike the DashboardWidgetNetwork setter.
            internal set
            {
                SetValue(ObjectType.Properties.IDDashboardWidgetNetwork, value);
            }
        }

        /// <summary>
        /// Dashboard Widget Network parent
        /// </summary>
        public DashboardWidgetNetwork
            DashboardWidgetNetwork
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDDashboardWidgetNetwork);
                
                // A missing network ID throws EmptyMemberPropertyException instead of being passed
                // to GetOrSelect, so this reference is required; the ProjectContent getter, by
                // contrast, passes its ID on unchecked.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "DashboardWidgetNetwork");
                }
                
                return DashboardWidgetNetworks.GetOrSelect(Repository, id);
            }
            set
            {
                // The value is validated before its Id is written, so a value that fails
                // validation is never stored.
                ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardWidgetNetwork, value, "DashboardWidgetNetwork");
                SetValue(ObjectType.Properties.IDDashboardWidgetNetwork, value.Id);
                // Called after SetValue so the parent change handler reads the newly stored ID
                // rather than the old one.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Leading dashboard widget
        /// </summary>
        public ObjectId
            DashboardWidgetID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboardWidget);
            }
            // Like DashboardWidgetNetworkID, this internal setter skips validation and does not
            // trigger OnObjectParentChanged.
            internal set
            {
                SetValue(ObjectType.Properties.IDDashboardWidget, value);
            }
        }

        /// <summary>
        /// Leading dashboard widget
        /// </summary>
        public DashboardWidget
            DashboardWidget
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDDashboardWidget);
                
                // Same rule as the network getter: an empty widget ID throws rather than resolving
                // to a widget.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "DashboardWidget");
                }
                
                return DashboardWidgets.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardWidget, value, "DashboardWidget");
                SetValue(ObjectType.Properties.IDDashboardWidget, value.Id);
                // Reapplies both parents after the widget ID is stored, keeping parent links in
                // step with the new value.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Name of the input parameter which widget correspond to. It has to be same as input paremeter defined on 
        ///Dashboard Server side. Name is unique per widget or property input.
        /// </summary>
        public string
            ParameterName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ParameterName);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ParameterName, value, "ParameterName");
                SetValue(ObjectType.Properties.ParameterName, value);
            }
        }

        /// <summary>
        /// Orinetation of parameter
        /// </summary>
        public int
            Orientation
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Orientation);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Orientation, value, "Orientation");
                SetValue(ObjectType.Properties.Orientation, value);
            }
        }

        /// <summary>
        /// Horizontal or verticla order of the child object. 
        /// </summary>
        public double
            ChildOrder
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.ChildOrder);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue(ObjectType.Properties.ChildOrder, value);
            }
        }

        /// <summary>
        /// Project Content information container
        /// </summary>
        public ObjectId
            ProjectContentID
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

        /// <summary>
        /// Project Content information container
        /// </summary>
        public ProjectContent
            ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value clears the link by storing a null ID instead of reading Id from a
                // null object.
                ObjectId idProjectContent = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, idProjectContent);
            }
        }

        /// <summary>
        /// Project Content state
        /// </summary>
        public ProjectContentState
            ProjectContentState
        {
            get
            {
                // The state is kept as an int in raw data and cast to the enum here; the setter
                // casts back to int before validating and storing.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Project Content Protected status
        /// </summary>
        public bool
            IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        internal override ContentObjectSetting
            ContentSetting
        {
            get
            {
                // Resolves ProjectContent through its getter, so each read of this setting looks
                // the content object up again by ID.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Object Defintion
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardWidgetNetworkNode ObjectType = ObjectDescriptors.DashboardWidgetNetworkNode;

        #region Lazy Property Support

        internal override void
            InitializeDefaultValues(ArrayList data)
        {
            // Fills defaults for the value properties only; the parent and content IDs are left
            // unset. Example: a new node starts with ParameterName empty, Orientation 0,
            // ChildOrder 0.0, state 0 and not protected.
            data[ObjectType.Properties.ParameterName.Index] = String.Empty;
            data[ObjectType.Properties.Orientation.Index] = 0;
            // Written as the double 0.0 so the stored value has the same type the ChildOrder
            // getter reads with GetValue<double>.
            data[ObjectType.Properties.ChildOrder.Index] = 0.0;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion
    }
}
