/*
 * Stores a project's connection to a content provider as a repository data object whose fields are
 * read and written through GetValue/SetValue, keyed by the shared ObjectType descriptor. It owns
 * two child collections, connection settings and widget templates, which stay null until their
 * properties are first read. Most base-class hooks (invalidation, unloading lazy data, child
 * notifications, recursive update) touch a collection only if it already exists, while bulk
 * loading and AddChildObject with initializeCollection set create it on demand. Its parent is the
 * project named by IDProject, and assigning that ID re-parents the object at once through
 * OnObjectParentChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;
namespace ZalneZa.Repository.Metadata.Objects
{
	public class ProjectContentConnection : DataObjectBase
	{
		/// <summary>
		/// Shared descriptor whose Properties entries key every stored value here and whose
		/// identity is compared when routing child objects to collections.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectContentConnection ObjectType = ObjectDescriptors.ProjectContentConnection;

        /// <summary>
        /// Backing fields for the lazily built collections; null means not built yet, and Cleanup
        /// resets both to null so the next property read rebuilds them.
        /// </summary>
        ProjectContentConnectionSettings _collProjectContentConnectionSettings;
        ProjectContentWidgetTemplates _collProjectContentWidgetTemplates;

		#region System methods
		/// <summary>
		/// Asks the repository data layer for the IDs of Dashboard objects recorded as depending on
		/// this connection's Id.
		/// </summary>
		public IEnumerable<ObjectId> GetDependentDashboardIDs()
		{
            return Repository.Data.GetDependentObjectIds(ObjectType, ObjectDescriptors.Dashboard, Id);
		}
		/// <summary>
		/// Returns null when the factory yields no settings collection; otherwise adds a new
		/// setting bound to Metadata.User, checks it in first if requested, and only then hands it
		/// to the project's ReplaceUserProjectContentConnectionSetting before returning it.
		/// </summary>
		public ProjectContentConnectionSetting CreateUserSetting ( bool checkin = false)
		{		
			var projectContentConnectionSettings = Repository.Factory.CreateProjectContentConnectionSettings(this, true);
			if (projectContentConnectionSettings == null)
				return null;
			var projectContentConnectionSetting = projectContentConnectionSettings.Add();
			projectContentConnectionSetting.AuthorizationObject = Metadata.User;
			if (checkin)
				projectContentConnectionSetting.Checkin(true);
			Project.ReplaceUserProjectContentConnectionSetting(this, projectContentConnectionSetting);
			return projectContentConnectionSetting;
		}
		/// <summary>
		/// Delegates wholly to the owning project, so the chosen setting follows project-level
		/// rules for the given catalog; reading Project resolves it by IDProject.
		/// </summary>
		public ProjectContentConnectionSetting GetEffectiveSetting(DashboardCatalog catalog)
		{
			return Project.GetEffectiveContentConnectionSettings(this, catalog);
		}
		protected internal ProjectContentConnection()
		{
		}
		#endregion
		#region System and public properties
		/// <summary>
		/// Uses the stored Name value, the same value the Name property exposes.
		/// </summary>
		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}
	    #endregion
        #region DataObjectBase overrides
        public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		internal override int InitialCapacity { get { return 12; } }
		internal override int InitialLazyCapacity { get { return 1; } }
		protected override bool MakeNameUnique { get { return true; } }
		/// <summary>
		/// Dropping the collection references discards any loaded children along with the raw
		/// values invalidated afterwards.
		/// </summary>
		internal override void Cleanup()
		{
            _collProjectContentConnectionSettings = null;
            _collProjectContentWidgetTemplates = null;
			RawData.Invalidate();
		}
		/// <summary>
		/// A collection that was never built holds nothing to invalidate, so it is skipped rather
		/// than created by reading the property.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
            if (_collProjectContentConnectionSettings != null)
                _collProjectContentConnectionSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectContentWidgetTemplates != null)
                _collProjectContentWidgetTemplates.Invalidate(recursive, keepPrivateData, invalidationType);
		}
		/// <summary>
		/// Same rule as invalidation: only collections already built are asked to unload their
		/// unchanged lazy values.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
            if (_collProjectContentConnectionSettings != null)
                _collProjectContentConnectionSettings.UnloadLazyProperties(true);
            if (_collProjectContentWidgetTemplates != null)
                _collProjectContentWidgetTemplates.UnloadLazyProperties(true);
		}
		/// <summary>
		/// Routes an insert notification to the collection matching the child's type; when that
		/// collection is not built yet the notification is dropped, and a collection built later
		/// comes from the property getter instead.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
            if (_collProjectContentConnectionSettings != null && objectType.Equals(ObjectDescriptors.ProjectContentConnectionSetting))
            {
                _collProjectContentConnectionSettings.OnObjectAdded(notification);
                return;
            }
            if (_collProjectContentWidgetTemplates != null && objectType.Equals(ObjectDescriptors.ProjectContentWidgetTemplate))
            {
                _collProjectContentWidgetTemplates.OnObjectAdded(notification);
                return;
            }
		}
		/// <summary>
		/// After a bulk insert the matching built collection is invalidated (non-recursive, keeping
		/// private data) instead of being updated row by row; unbuilt collections and other types
		/// are ignored.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
            if (_collProjectContentConnectionSettings != null && childObjectType.Equals(ObjectDescriptors.ProjectContentConnectionSetting))
            {
                _collProjectContentConnectionSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectContentWidgetTemplates != null && childObjectType.Equals(ObjectDescriptors.ProjectContentWidgetTemplate))
                _collProjectContentWidgetTemplates.Invalidate(false, true, InvalidationType.Normal);
		}
        /// <summary>
        /// The &amp;&amp; short-circuits, so the property getter (which builds the collection) runs
        /// only if the collection exists or initializeCollection is true; otherwise, or for any
        /// other child type, the result is false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();
            if (objectType.Equals(ObjectDescriptors.ProjectContentConnectionSetting))
                return ((_collProjectContentConnectionSettings != null || initializeCollection) && ProjectContentConnectionSettings.Add(dataObject));
            if (objectType.Equals(ObjectDescriptors.ProjectContentWidgetTemplate))
                return ((_collProjectContentWidgetTemplates != null || initializeCollection) && ProjectContentWidgetTemplates.Add(dataObject));
            return false;
        }
		/// <summary>
		/// An invalid object returns true with nothing saved. Own data is written only when checked
		/// out or new; then, if recursive, each built collection updates its children, and the
		/// first false stops the rest and is returned.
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
                if (recursive && _collProjectContentConnectionSettings != null && !_collProjectContentConnectionSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectContentWidgetTemplates != null && !_collProjectContentWidgetTemplates.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
			}
			return true;
		}
		/// <summary>
		/// A null parent counts as a match; otherwise the parent's Id is compared with IDProject as
		/// the given user sees it.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
				return true;

			return false;
		}
		/// <summary>
		/// Reads IDProject as seen by the given user and passes it to the base re-parenting logic.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}
		/// <summary>
		/// Unlike the other hooks this reads the collection properties, so any collection whose
		/// type appears in bulkData is built if needed before loading.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
            if (bulkData.ContainsKey(ProjectContentConnectionSetting.ObjectType))
                ProjectContentConnectionSettings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectContentWidgetTemplate.ObjectType))
                ProjectContentWidgetTemplates.LoadDataFromBulk(bulkData);
		}
		#endregion
		#region Properties
        #region History
        /// <summary>
        /// Each read asks the factory for a new history object; callers that need it repeatedly
        /// should keep the instance.
        /// </summary>
        public ProjectContentConnectionHistories History 
		{
			get {
                return Repository.Factory.CreateProjectContentConnectionHistories(Repository, this);
			} 
		}
		#endregion
        #region Project [Required]
		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			// The value is validated, stored, and then the object is re-parented under the new
			// project for the current user, so the order of these calls matters.
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
				OnObjectParentChanged(CurrentUser);
			}
		}
		public Project Project
		{
			get
			{
				// Resolved by ID on every read rather than cached in a field.
				return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true);
			}
		}
		#endregion
        #region IDContentProvider [Required]
        /// <summary>
        /// ID of content provider aliated with this content.
        /// </summary>
        public ObjectId IDContentProvider
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDContentProvider); }
            set { ValidatePropertyValue(ObjectType.Properties.IDContentProvider, value, "IDContentProvider"); SetValue(ObjectType.Properties.IDContentProvider, value); }
        }
        #endregion
        #region ConnectionType [Required]
		public string ConnectionType
		{
			get { return GetValue<string>(ObjectType.Properties.ConnectionType); }
			set { ValidatePropertyValue(ObjectType.Properties.ConnectionType, value, "ConnectionType"); SetValue(ObjectType.Properties.ConnectionType, value); }
		}
		#endregion
		#region Name [Required]
        public ObjectId NameProjectSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString); }
            internal set { SetValue(ObjectType.Properties.IDNameProjectSharedString, value); }
        }
        /// <summary>
        /// Required reference: the getter throws EmptyMemberPropertyException when the stored ID is
        /// null or empty instead of looking it up; the setter reads value.Id directly, unlike the
        /// optional setters below.
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                var idNameProjectSharedString = GetValue<ObjectId>(ObjectType.Properties.IDNameProjectSharedString);
                if (ObjectId.IsNullOrEmpty(idNameProjectSharedString))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "NameProjectSharedString");
                return ProjectSharedStrings.GetOrSelect(Repository, idNameProjectSharedString, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDNameProjectSharedString, value, "NameProjectSharedString");
                SetValue(ObjectType.Properties.IDNameProjectSharedString, value.Id);
            }
        }
		#endregion
		#region Description [Optional]
        public ObjectId DescProjectSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString); }
            internal set { SetValue(ObjectType.Properties.IDDescProjectSharedString, value); }
        }
        /// <summary>
        /// OID of ProjectSharedString that store Description
        /// </summary>
        public ProjectSharedString DescProjectSharedString
        {
            get
            {
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDescProjectSharedString), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDescProjectSharedString, value, "DescProjectSharedString");
                ObjectId idDescProjectSharedString = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDDescProjectSharedString, idDescProjectSharedString);
            }
        }
		#endregion
		#region IconProjectSharedMedium [Optional]
        public ObjectId IconProjectSharedMediumID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDIconProjectSharedMedium); }
            internal set { SetValue(ObjectType.Properties.IDIconProjectSharedMedium, value); }
        }
		/// <summary>
		/// OID of ProjectSharedMedium that store Icon
		/// </summary>
		public ProjectSharedMedia IconProjectSharedMedium 
		{
			get
			{
				return ProjectSharedMedias.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDIconProjectSharedMedium), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDIconProjectSharedMedium, value, "IconProjectSharedMedium");
				ObjectId idIconProjectSharedMedium = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDIconProjectSharedMedium, idIconProjectSharedMedium);
			}
		}
		#endregion
        #region XMLConfigurationDefinition [Optional]
        public ObjectId XMLConfigurationDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, value); }
        }
        public XMLType XMLConfigurationDefinition
        {
            get
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLConfigurationDefinition, value, "XMLConfigurationDefinition");
                ObjectId idXMLConfigurationDefinition = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, idXMLConfigurationDefinition);
            }
        }
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set { ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); SetValue(ObjectType.Properties.Name, value); }
        }
        #endregion
        #region ProjectContent [Optional]
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }
        /// <summary>
        /// ID of content object
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId idProjectContent = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, idProjectContent);
            }
        }
        #endregion
        #region ProjectContentState [Required]
        /// <summary>
        /// Deployment ability state
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set { ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState"); SetValue(ObjectType.Properties.ProjectContentState, (int)value); }
        }
        #endregion
        #region IsProjectContentProtected [Required]
        public bool IsProjectContentProtected
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set { ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); SetValue(ObjectType.Properties.IsProjectContentProtected, value); }
        }
        #endregion
        #region XMLConfiguration [Optional]
        /// <summary>
        /// On-Design stage, XML configuration data, update in forms
        /// </summary>
        public string XMLConfiguration
        {
            get { return GetValue<string>(ObjectType.Properties.XMLConfiguration); }
            set { ValidatePropertyValue(ObjectType.Properties.XMLConfiguration, value, "XMLConfiguration"); SetValue(ObjectType.Properties.XMLConfiguration, value); }
        }
        #endregion
        #region ProjectContentConnectionSettings [Snapshot Children]
        public ProjectContentConnectionSettings ProjectContentConnectionSettings
        {
            get
            {
                // The builder returns null while this object has no Id. Otherwise it copies the
                // partial-load flag and keys the collection by the IDProjectContentConnection
                // column, using the upper-cased string form of this Id.
                return EnsureInitialized(ref _collProjectContentConnectionSettings, () =>
                {
                    ProjectContentConnectionSettings projectContentConnectionSettings = null;
                    if (Id != null)
                    {
                        projectContentConnectionSettings = Repository.Factory.CreateProjectContentConnectionSettings(this, false);
                        projectContentConnectionSettings.IsPartiallyLoaded = IsPartiallyLoaded;
                        projectContentConnectionSettings.Init(ProjectContentConnectionSetting.ObjectType.Properties.IDProjectContentConnection, Id.ToString().ToUpper());
                    }
                    return projectContentConnectionSettings;
                });
            }
        }
        #endregion
        #region ProjectContentWidgetTemplates [Snapshot Children]
        public ProjectContentWidgetTemplates ProjectContentWidgetTemplates
        {
            get
            {
                // Built the same way as the settings collection, keyed by the widget template's
                // IDProjectContentConnection column.
                return EnsureInitialized(ref _collProjectContentWidgetTemplates, () =>
                {
                    ProjectContentWidgetTemplates projectContentWidgetTemplates = null;
                    if (Id != null)
                    {
                        projectContentWidgetTemplates = Repository.Factory.CreateProjectContentWidgetTemplates(this, false);
                        projectContentWidgetTemplates.IsPartiallyLoaded = IsPartiallyLoaded;
                        projectContentWidgetTemplates.Init(ProjectContentWidgetTemplate.ObjectType.Properties.IDProjectContentConnection, Id.ToString().ToUpper());
                    }
                    return projectContentWidgetTemplates;
                });
            }
        }
        #endregion
        #endregion
		#region Custom Code
		/// <summary>
		/// Seeds defaults for a new object: empty ConnectionType and Name, state 0, and not
		/// protected.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.ConnectionType.Index] = string.Empty;
			data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
	
	/// <summary>
	/// Builds a new ContentObjectSetting on every read from the current ProjectContent, state and
	/// protection flag.
	/// </summary>
	internal override ContentObjectSetting ContentSetting { get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); } }
		#endregion				
    }
}
