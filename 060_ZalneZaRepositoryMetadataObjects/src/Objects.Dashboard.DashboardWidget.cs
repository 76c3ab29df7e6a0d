namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Data;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    /// <summary>
    /// RepositoryObject for DashboardWidget
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This is a code generated type. There is no benefit in refactoring it.")]
    public class DashboardWidget : DataObjectBase	{
        /// <summary>
        /// Descriptor for DashboardWidget
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.DashboardWidget ObjectType = ObjectDescriptors.DashboardWidget;
        private DashboardWidgetLayouts _collDashboardWidgetLayouts;
        private DashboardWidgetNetworkNodes _collDashboardWidgetNetworkNodes;
        
        
        protected internal DashboardWidget() {
        }
        
        public override ObjectDescriptor GetObjectType() {
            return ObjectType;
        }
        
        #region Member Properties
        
        internal override int InitialCapacity {
            get {
                return 11;
            }
        }
        
        internal override int InitialLazyCapacity {
            get {
                return 2;
            }
        }
        #endregion
        #region Override Operations

        internal override void Cleanup()
        {
            _collDashboardWidgetLayouts = null;
            _collDashboardWidgetNetworkNodes = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collDashboardWidgetLayouts != null)
            {
                _collDashboardWidgetLayouts.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collDashboardWidgetNetworkNodes != null)
            {
                _collDashboardWidgetNetworkNodes.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collDashboardWidgetLayouts != null)
            {
                _collDashboardWidgetLayouts.UnloadLazyProperties(true);
            }

            if (_collDashboardWidgetNetworkNodes != null)
            {
                _collDashboardWidgetNetworkNodes.UnloadLazyProperties(true);
            }
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

            if (_collDashboardWidgetLayouts != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetLayout))
            {
                _collDashboardWidgetLayouts.OnObjectAdded(notification);
            }
            else if (_collDashboardWidgetNetworkNodes != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetNetworkNode))
            {
                _collDashboardWidgetNetworkNodes.OnObjectAdded(notification);
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collDashboardWidgetLayouts != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetLayout))
            {
                _collDashboardWidgetLayouts.Invalidate(false, true, InvalidationType.Normal);
            }
            else if (_collDashboardWidgetNetworkNodes != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetNetworkNode))
            {
                _collDashboardWidgetNetworkNodes.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();

            if (objectType.Equals(ObjectDescriptors.DashboardWidgetLayout))
            {
                if (_collDashboardWidgetLayouts != null || initializeCollection)
                {
                    return DashboardWidgetLayouts.Add(dataObject);
                }
            }
            else if (objectType.Equals(ObjectDescriptors.DashboardWidgetNetworkNode))
            {
                if (_collDashboardWidgetNetworkNodes != null || initializeCollection)
                {
                    return DashboardWidgetNetworkNodes.Add(dataObject);
                }
            }

            return false;
        }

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

                if (recursive && _collDashboardWidgetLayouts != null)
                {
                    if (!_collDashboardWidgetLayouts.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }

                if (recursive && _collDashboardWidgetNetworkNodes != null)
                {
                    if (!_collDashboardWidgetNetworkNodes.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

			if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboard))
            {
                // A reference is available
                return true;
            }
            return false;
            }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboard));
        }
 
        
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(DashboardWidgetLayout.ObjectType))
            {
                DashboardWidgetLayouts.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(DashboardWidgetNetworkNode.ObjectType))
            {
                DashboardWidgetNetworkNodes.LoadDataFromBulk(bulkData);
            }
        }

        #endregion
        #region Properties
        
        public DashboardWidgetHistories History
        {
            get
            {
                return Repository.Factory.CreateDashboardWidgetHistories(Repository, this);
            }
        }

        /// <summary>
        /// Gets or Sets the IDDashboard property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ObjectId IDDashboard
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDashboard);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDDashboard, value, "IDDashboard");
                SetValue(ObjectType.Properties.IDDashboard, value);

                OnObjectParentChanged(CurrentUser);
            }
        }

        public Dashboard Dashboard
        {
            get
            {
                return Dashboards.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDashboard), true);
            }
        }

        /// <summary>
        /// Gets or Sets the WidgetType property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public string WidgetType
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.WidgetType);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.WidgetType, value, "WidgetType");
                SetValue(ObjectType.Properties.WidgetType, value);
            }
        }

        /// <summary>
        /// Gets or Sets the IDCaptionProjectSharedString property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ObjectId CaptionProjectSharedStringID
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

        // This is a convenience property.
        public ProjectSharedString CaptionProjectSharedString
        {
            get
            {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDCaptionProjectSharedString), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDCaptionProjectSharedString, value, "CaptionProjectSharedString");
                ObjectId newValue = value?.Id;
                SetValue(ObjectType.Properties.IDCaptionProjectSharedString, newValue);
            }
        }

        /// <summary>
        /// Gets or Sets the IDProjectContentConnection property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ObjectId ProjectContentConnectionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContentConnection);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContentConnection, value);
            }
        }

        // This is a convenience property.
        public ProjectContentConnection ProjectContentConnection
        {
            get
            {
				ObjectId objectId = GetValue<ObjectId>(ObjectType.Properties.IDProjectContentConnection);
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectContentConnection");
				}
				return ProjectContentConnections.GetOrSelect(Repository, objectId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContentConnection, value, "ProjectContentConnection");
                SetValue(ObjectType.Properties.IDProjectContentConnection, value.Id);
            }
        }

        /// <summary>
        /// Gets or Sets the IDXMLConfigurationDefinition property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ObjectId XMLConfigurationDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, value);
            }
        }

        // This is a convenience property.
        public XMLType XMLConfigurationDefinition
        {
            get
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLConfigurationDefinition, value, "XMLConfigurationDefinition");
                ObjectId newValue = value?.Id;
                SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, newValue);
            }
        }

        /// <summary>
        /// Gets or Sets the IDDescProjectSharedString property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ObjectId DescProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDDescProjectSharedString, value);
            }
        }

        // This is a convenience property.
        public ProjectSharedString DescProjectSharedString
        {
            get
            {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDescProjectSharedString, value, "DescProjectSharedString");
                ObjectId newValue = value?.Id;
                SetValue(ObjectType.Properties.IDDescProjectSharedString, newValue);
            }
        }

        /// <summary>
        /// Gets or Sets the IDXMLParametersDefinition property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ObjectId XMLParametersDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDXMLParametersDefinition);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDXMLParametersDefinition, value);
            }
        }

        // This is a convenience property.
        public XMLType XMLParametersDefinition
        {
            get
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLParametersDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLParametersDefinition, value, "XMLParametersDefinition");
                ObjectId newValue = value?.Id;
                SetValue(ObjectType.Properties.IDXMLParametersDefinition, newValue);
            }
        }

        /// <summary>
        /// Gets or Sets the IDProjectContent property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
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

        // This is a convenience property.
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId newValue = value?.Id;
                SetValue(ObjectType.Properties.IDProjectContent, newValue);
            }
        }

        /// <summary>
        /// Gets or Sets the ProjectContentState property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public ProjectContentState ProjectContentState
        {
            get
            {
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets or Sets the IsProjectContentProtected property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public bool IsProjectContentProtected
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
        /// Gets or Sets the XMLConfiguration property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public string XMLConfiguration
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.XMLConfiguration);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLConfiguration, value, "XMLConfiguration");
                SetValue(ObjectType.Properties.XMLConfiguration, value);
            }
        }

        /// <summary>
        /// Gets or Sets the XMLParameters property
        /// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public string XMLParameters
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.XMLParameters);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLParameters, value, "XMLParameters");
                SetValue(ObjectType.Properties.XMLParameters, value);
            }
        }
		#endregion
        #region Member Collections

        #region ContentPackages
        
        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{ 
			get
			{
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
		#endregion

        #region DashboardWidgetLayouts
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public DashboardWidgetLayouts DashboardWidgetLayouts
        {
            get
            {
                return EnsureInitialized(ref _collDashboardWidgetLayouts, () =>

                {
                    DashboardWidgetLayouts collEntitiesObjects = null;

                    if (Id != null)
                    {
                        collEntitiesObjects = Repository.Factory.CreateDashboardWidgetLayouts(this, false);

                        collEntitiesObjects.IsPartiallyLoaded = IsPartiallyLoaded; 
                        collEntitiesObjects.Init(DashboardWidgetLayout.ObjectType.Properties.IDDashboardWidget, Id.ToString().ToUpper()); 
                    }

                    return collEntitiesObjects; 
                }); 
            }
        }
		#endregion

        #region DashboardWidgetNetworkNodes
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
        public DashboardWidgetNetworkNodes DashboardWidgetNetworkNodes
        {
            get
            {
                return EnsureInitialized(ref _collDashboardWidgetNetworkNodes, () =>

                {
                    DashboardWidgetNetworkNodes collEntitiesObjects = null;

                    if (Id != null)
                    {
                        collEntitiesObjects = Repository.Factory.CreateDashboardWidgetNetworkNodes(this, false);

                        collEntitiesObjects.IsPartiallyLoaded = IsPartiallyLoaded; 
                        collEntitiesObjects.Init(DashboardWidgetNetworkNode.ObjectType.Properties.IDDashboardWidget, Id.ToString().ToUpper()); 
                    }

                    return collEntitiesObjects; 
                }); 
            }
        }
		#endregion
        #endregion
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)        
		{
			data [ObjectType.Properties.WidgetType.Index] = string.Empty;
			data [ObjectType.Properties.ProjectContentState.Index] = (int)(0);
			data [ObjectType.Properties.IsProjectContentProtected.Index] = (bool)(false);
		}
	}
}
