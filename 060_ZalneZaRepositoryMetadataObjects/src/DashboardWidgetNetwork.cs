using System;
using System.Linq;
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
    /// <summary>
    /// Repository object for one widget network under a dashboard. Its only child collection is the
    /// node list, which is built lazily and stays null until first read, so every member that
    /// touches it checks for null first.
    /// </summary>
    public class
        DashboardWidgetNetwork : DataObjectBase
    {
        /// <summary>
        /// Null until DashboardWidgetNetworkNodes is first read, and reset to null by Cleanup, so a
        /// later read builds a fresh collection.
        /// </summary>
        private DashboardWidgetNetworkNodes _collDashboardWidgetNetworkNodes;

        protected internal
            DashboardWidgetNetwork()
        {
        }

        #region IObject Members

        public override string
            IdentificationName
        {
            get
            {
                // Returns the same stored value as Name, so renaming a network also changes how it
                // is identified.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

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
                // Twelve matches the value slots this object stores: the parent dashboard, name,
                // parameter value type, parameter value, store flag, caption string, project
                // content, content state, protected flag, active flag and leading widget, plus one
                // more.
                return 12;
            }
        }

        protected override bool
            MakeNameUnique
        {
            get
            {
                // Names are made unique when the network is saved, so a new network may end up
                // with a different name than the one that was set.
                return true;
            }
        }

        internal override void
            Cleanup()
        {
            // Drops the node collection before the raw values are invalidated, so no stale child
            // list outlives the data it was loaded for.
            _collDashboardWidgetNetworkNodes = null;
            RawData.Invalidate();
        }

        internal override void
            InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // A collection that was never read has nothing cached, so there is nothing to
            // invalidate.
            if (_collDashboardWidgetNetworkNodes != null)
            {
                _collDashboardWidgetNetworkNodes.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        #endregion

        #region Unload support

        protected override void
            FreeChildUnchangedLazyProperties()
        {
            // Only a collection that was already built holds lazy values that can be unloaded;
            // reading the property here would create one just to empty it.
            if (_collDashboardWidgetNetworkNodes != null)
            {
                _collDashboardWidgetNetworkNodes.UnloadLazyProperties();
            }
        }

        #endregion

        #region Notification support

        internal override void
            OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var childType = notification.ObjectTypePacket.Unwrap();

            // An insert is passed on only when the node list is already built and the child is a
            // node. Otherwise the list picks the new node up when it is first loaded.
            if (_collDashboardWidgetNetworkNodes != null && childType.Equals(ObjectDescriptors.DashboardWidgetNetworkNode))
            {
                _collDashboardWidgetNetworkNodes.OnObjectAdded(notification);
            }
        }

        internal override void
            OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // A bulk insert does not give single objects, so the whole cached node list is
            // invalidated and reloads on next access.
            if (_collDashboardWidgetNetworkNodes != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetNetworkNode))
            {
                _collDashboardWidgetNetworkNodes.Invalidate();
            }
        }

        #endregion

        #region Child objects support

        internal override bool
            AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();

            // With initializeCollection false, a node is accepted only into a list that already
            // exists. The property read after the null check may build the list, and false is
            // returned when Add refuses the object.
            if (objectType.Equals(ObjectDescriptors.DashboardWidgetNetworkNode) &&
              (_collDashboardWidgetNetworkNodes != null || initializeCollection) && DashboardWidgetNetworkNodes.Add(dataObject))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Action Overrides

        /// <summary>
        /// Saves this network first and its nodes after it, so the parent row exists before the
        /// children that point to it. An invalid object is skipped and still reports success.
        /// </summary>
        internal override bool
            PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Objects that are neither checked out nor new have no changes of their own to
                // write, but their nodes may still be saved.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }

                // Nodes are saved only on a recursive update and only if the list was loaded.
                // Nodes that were never read cannot have pending changes here.
                if (recursive && _collDashboardWidgetNetworkNodes != null &&
                  !_collDashboardWidgetNetworkNodes.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region MyParent

        /// <summary>
        /// The dashboard is the only parent. A null parent counts as a match, and the dashboard id
        /// is read as the given user sees it.
        /// </summary>
        internal override bool
            IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboard))
            {
                return true;
            }

            return false;
        }

        internal override void
            OnObjectParentChanged(UserDescriptor user)
        {
            // Uses the dashboard id seen by the given user, which may differ from the value seen
            // by other users.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboard));
        }

        #endregion

        #region BulkLoad

        internal override void
            LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Nodes are loaded only when the bulk data holds entries of the node type. Reading the
            // property also builds the collection if needed.
            if (bulkData.ContainsKey(DashboardWidgetNetworkNode.ObjectType))
            {
                DashboardWidgetNetworkNodes.LoadDataFromBulk(bulkData);
            }
        }
        #endregion

        /// <summary>
        /// History of current object
        /// </summary>
        public DashboardWidgetNetworkHistories
            History
        {
            get
            {
                // Creates a new history object on every read, so callers that need it more than
                // once should keep the result.
                return Repository.Factory.CreateDashboardWidgetNetworkHistories(Repository, this);
            }
        }

        /// <summary>
        /// Parent dashboard
        /// </summary>
        public ObjectId
            IDDashboard
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboard);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDDashboard, value, "IDDashboard");
                SetValue(ObjectType.Properties.IDDashboard, value);
                // The parent link is updated after the new id is stored, because
                // OnObjectParentChanged reads the id back from the raw data.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Parent dashboard
        /// </summary>
        public Dashboard
            Dashboard
        {
            get
            {
                // A null or empty dashboard id is passed on to the lookup as it is; no check is
                // made here.
                return Dashboards.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDashboard));
            }
        }

        /// <summary>
        /// Dashboard Widget Network name
        /// </summary>
        public string
            Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Parameter value type. You can specify type of input parameter value. It can be left empty
        /// which mean widget will just place value in format as it was send to Dashboard Server (no specific understanding). 
        /// You can also specify some value which will trigger Dashboard to understand that this parameter value is suitable as LEVEL member. 
        /// It will then also send also Level information (Dimension Member Unique Name or Description). To see the value you 
        /// have to be subscribed to ParameterChanged2 service. Types of standard values you can specify are: 
        ///  - TIMELEVEL
        ///  - SALESLEVEL
        ///  - PURCHASELEVEL
        ///  - FINANCIALLEVEL
        /// 
        /// For example value Sales Member Unique Name has Parameter Value Type set to SALESLEVEL.
        /// </summary>
        public string
            ParameterValueType
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ParameterValueType);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ParameterValueType, value, "ParameterValueType");
                SetValue(ObjectType.Properties.ParameterValueType, value);
            }
        }

        /// <summary>
        /// Parameter value holder. The incoming value of parameter is stored here. Next time the Dashboard is back to Dashboard Server the 
        /// value is then set by using SetParemeter SOAP API method. This value can be Dimension Member or anything else.
        /// </summary>
        public string
            ParameterValue
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ParameterValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ParameterValue, value, "ParameterValue");
                SetValue(ObjectType.Properties.ParameterValue, value);
            }
        }

        /// <summary>
        /// Determine if widget should keep backup of input parameter values in case user switches to some other dashboard and comes back. 
        /// Currently the value is only stored at runtime and until you close 4GL or your Excel spreadsheet. Currently backup is not serialized.
        /// </summary>
        public bool
            StoreValue
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.StoreValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.StoreValue, value, "StoreValue");
                SetValue(ObjectType.Properties.StoreValue, value);
            }
        }

        /// <summary>
        /// Widget caption can be also:
        ///    - Indirect from any other shared string (type string here)
        ///    - Indirect from custom
        ///    - Indirect from Asset Description
        /// 
        /// This is for indirect from other shared string.
        /// </summary>
        public ObjectId
            CaptionProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDCaptionProjectSharedString);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDCaptionProjectSharedString, value);
            }
        }

        /// <summary>
        /// Widget caption can be also:
        ///    - Indirect from any other shared string (type string here)
        ///    - Indirect from custom
        ///    - Indirect from Asset Description
        /// 
        /// This is for indirect from other shared string.
        /// </summary>
        public ProjectSharedString
            CaptionProjectSharedString
        {
            get
            {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDCaptionProjectSharedString));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDCaptionProjectSharedString, value, "CaptionProjectSharedString");
                // Assigning null clears the caption link.
                ObjectId idCaptionProjectSharedString = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDCaptionProjectSharedString, idCaptionProjectSharedString);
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
                // Assigning null clears the content link.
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
                // The state is stored as an int and cast without a range check, so a stored value
                // outside the enum comes back as an unnamed enum value.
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

        /// <summary>
        /// Enable the network when Dashboard refreshes. Basically it enable the start nodes of network and
        ///removes disabled and currently executing from the previous Dashboard. During dashboard refersh user can see previewdash
        ///without this network.
        /// </summary>
        public bool
            Active
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.Active);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Active, value, "Active");
                SetValue(ObjectType.Properties.Active, value);
            }
        }

        /// <summary>
        /// Leading widget information
        /// </summary>
        public ObjectId
            LeadingWidgetID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDLeadingWidget);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDLeadingWidget, value);
            }
        }

        /// <summary>
        /// Leading widget information
        /// </summary>
        public DashboardWidget
            LeadingWidget
        {
            get
            {
                return DashboardWidgets.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDLeadingWidget));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDLeadingWidget, value, "LeadingWidget");
                // Assigning null clears the leading widget link.
                ObjectId idLeadingWidget = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDLeadingWidget, idLeadingWidget);
            }
        }

        internal override ContentObjectSetting
            ContentSetting
        {
            get
            {
                // Built again on every read from the current content, state and protected values,
                // so it is never out of date.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Network Node Objects
        /// </summary>
        public DashboardWidgetNetworkNodes
            DashboardWidgetNetworkNodes
        {
            get
            {
                // The factory runs only while the field is null. For an object with no Id it
                // returns null, which leaves the field unset so a later read tries again.
                return EnsureInitialized(ref _collDashboardWidgetNetworkNodes,
                  delegate
                        {
                          DashboardWidgetNetworkNodes collection = null;

                          // A network that has not been saved has no Id yet, so there is no key to
                          // filter nodes by.
                          if (Id != null)
                          {
                            collection = Repository.Factory.CreateDashboardWidgetNetworkNodes(this, false);
                            // A partially loaded network passes that state on to its node list.
                            collection.IsPartiallyLoaded = IsPartiallyLoaded;
                            // Nodes are matched by their parent network id as an upper-case
                            // string, so the filter does not depend on the case of the id text.
                            collection.Init(DashboardWidgetNetworkNode.ObjectType.Properties.IDDashboardWidgetNetwork, this.Id.ToString().ToUpper());
                          }

                          return collection;
                        }
                        );
            }
        }

        /// <summary>
        /// Object Defintion
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardWidgetNetwork ObjectType = ObjectDescriptors.DashboardWidgetNetwork;

        #region Lazy Property Support

        internal override void
            InitializeDefaultValues(ArrayList data)
        {
            // New networks start unnamed, with no stored value, plain content state 0, not
            // protected and inactive. Active is false until it is set, so a new network is
            // switched off by default.
            data[ObjectType.Properties.Name.Index] = String.Empty;
            data[ObjectType.Properties.StoreValue.Index] = false;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
            data[ObjectType.Properties.Active.Index] = false;
        }

        #endregion
    }
}
