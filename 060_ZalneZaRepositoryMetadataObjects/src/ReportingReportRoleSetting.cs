/*
 * Represents a setting value that a reporting role holds on a report. Its parent is the report in
 * IDFolderReport, and it has no children of its own. The history class reads the same fields from
 * snapshot RawData, calling OnAccess before each read. The collection class finds one object in
 * the cache or by a select, adds new members under the parent's Id, accepts insert notifications,
 * and offers read-only filtered views, bulk insert and bulk load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// #Rights:9.0#
	/// </summary>
	public class ReportingReportRoleSetting : DataObjectBase
	{
		protected internal ReportingReportRoleSetting() {}

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReportRoleSetting ObjectType =
			ObjectDescriptors.ReportingReportRoleSetting;

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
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
			// There are no child collections, so cleanup only invalidates the raw data.
			RawData.Invalidate();
		}
		
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			
		}

		protected override void FreeChildUnchangedLazyProperties() 
		{

		}
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
			// The descriptor is unwrapped, but there is no child collection to forward the
			// notification to.
			var objectType = notification.ObjectTypePacket.Unwrap();
			
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
			
		}

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var dataObjectType = dataObject.GetObjectType();
            
            // This object holds no child collections, so nothing is ever added and the result is
            // always false.
            return false;
        }

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Own data is written only when the object is checked out or new, and a failed write
            // returns false. An invalid object returns true.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin)) return false;
                }
            }
            
			return true;
		}
		
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
			// A null parent matches. Otherwise the candidate's Id must equal the stored
			// IDFolderReport, read for the given user.
			if (parentObject == null) return true;
			
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
				return true;
			
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }
		
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Objects.Bulk.BulkLoadData> bulkData)
        {
        }
		
        public ReportingReportRoleSettingHistories History
        {
            get
            {
                return Repository.Factory.CreateReportingReportRoleSettingHistories(Repository, this);
            }
        }

#pragma warning disable 1591		//Remove C# warnings for members not documented
		public ObjectId IDFolderReport
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
			}
			set
			{
                // Unlike most internal id setters in this file, this public setter validates,
                // stores, and then reapplies the parent, reading the id back from RawData.
                ValidatePropertyValue(ObjectType.Properties.IDFolderReport, value, "IDFolderReport");
				SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value);
                OnObjectParentChanged(CurrentUser);
			}
		}
		
		
		/// <summary>
        /// Folder where the reports are located.
        /// If is a default role setting for the folder , this field has default project content info for this role on folder.
        /// #Stereotype:Parent#
        /// </summary>
        public ReportingReport FolderReport
        {
            get
            {
                // Resolved from the stored id on each read, with no empty-id check, unlike
                // ReportingRole and Setting below.
                return ReportingReports.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDFolderReport), true);
            }
		}
		
		public ObjectId ReportingRoleID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDReportingRole);
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDReportingRole, value);
			}
		}
		
        public ReportingRole ReportingRole
        {
            get
            {
                var memberId = GetValue<ObjectId>(ObjectType.Properties.IDReportingRole);
                // A required reference: an empty role id throws EmptyMemberPropertyException.
                if (ObjectId.IsNullOrEmpty(memberId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingRole");
                return ReportingRoles.GetOrSelect(Repository, memberId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingRole, value, "ReportingRole");
                // value.Id is read directly after validation, with no null-to-null mapping.
                SetValue<ObjectId>(ObjectType.Properties.IDReportingRole, value.Id);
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
				SetValue<ObjectId>(ObjectType.Properties.IDSetting, value);
			}
		}
		
        /// <summary>
        /// #Stereotype:Decode#
        /// </summary>
        public Setting Setting
        {
            get
            {
                var memberId = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // The setting reference is required as well, and an empty id throws.
                if (ObjectId.IsNullOrEmpty(memberId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                return Settings.GetOrSelect(Repository, memberId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                SetValue<ObjectId>(ObjectType.Properties.IDSetting, value.Id);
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
				// The text value is validated against its descriptor property before it is stored.
				ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue<string>(ObjectType.Properties.Value, value);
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
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
			}
		}
		
        /// <summary>
        /// #Relationship Cardinality:ZeroOrOne#
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                // An optional reference resolved on each read.
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
			set
            {
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value clears the content reference by storing a null id.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
		}
		
		public ProjectContentState	ProjectContentState
		{
			get
			{
				// The int is cast to the enum without checking that it is a defined member.
				return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
			}
			set
			{
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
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
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
#pragma warning restore 1591		//Remove C# warnings for members not documented

		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// Built anew on each read, and includes a content lookup through ProjectContent.
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
            // New objects start with state 0 and protection off. The other slots are left as
            // provided.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}

    /// <summary>
    /// A history collection for role settings. Each history entry is created by the factory for
    /// this collection's Parent.
    /// </summary>
    public class ReportingReportRoleSettingHistories : HistoryCollectionBase<ReportingReportRoleSettingHistory>
    {
        protected override ReportingReportRoleSettingHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingReportRoleSettingHistory(Repository, Parent);
        }
    }

    public class ReportingReportRoleSettingHistory : HistoryBase
    {
        internal ReportingReportRoleSettingHistory(DataObjectBase parent)
            :base(parent)
        {

        }

#pragma warning disable 1591        //Remove C# warnings for members not documented
        public ObjectId IDFolderReport
		{
			get
			{
                // OnAccess runs before every read, so each getter gives the base the same chance
                // to prepare RawData first.
                OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRoleSetting.Properties.IDFolderReport);
			}
		}
        
		public ObjectId IDReportingRole
		{
			get
			{
                OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRoleSetting.Properties.IDReportingRole);
			}
		}
        
		public ObjectId IDSetting
		{
			get
			{
                OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRoleSetting.Properties.IDSetting);
			}
		}
        
		public string Value
		{
			get
			{
                OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingReportRoleSetting.Properties.Value);
			}
		}
        
		public ObjectId IDProjectContent
		{
			get
			{
                OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRoleSetting.Properties.IDProjectContent);
			}
		}
        
		public int ProjectContentState
		{
			get
			{
                OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ReportingReportRoleSetting.Properties.ProjectContentState);
			}
		}
        
		public bool IsProjectContentProtected
		{
			get
			{
                OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingReportRoleSetting.Properties.IsProjectContentProtected);
			}
		}
#pragma warning restore 1591
    }


    /// <summary>
    /// The ReportingReportRoleSetting collection.
    /// </summary>
    public class ReportingReportRoleSettings : DataCollectionBase<ReportingReportRoleSetting>
    {
        /// <summary>
        /// Gets ReportingReportRoleSetting from cache or selects it from repository. Returns null if the operation fails.</summary>
        internal static ReportingReportRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {            
            // A null or empty id returns null without any lookup.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportRoleSetting member;
                // The cache lookup uses the repository user registered for this repository's
                // registration Id.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // If the cache reports the object as visible, it is returned as found, and the
                // repository is not queried.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                    return member;

                // Otherwise a parentless collection is built and initialized with the single id.
                // GetOnlyOne gives the result, and a null factory result leads to null.
                var collection = repository.Factory.CreateReportingReportRoleSettings(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            
            return null;
        }

        protected internal ReportingReportRoleSettings(DataObjectBase parent) : base(parent)
        {
            
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportRoleSetting;
        }

        internal override ReportingReportRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the row's Id slot.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString()); 
            var member = Repository.Factory.CreateReportingReportRoleSetting(id);

            // Row data is applied only to an instance that is not yet valid. An instance that is
            // already valid keeps its current data.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }

        /// <summary>
        /// Create new object with unique id and adds it to the current collection.
        /// </summary>
        public ReportingReportRoleSetting Add()
        {
            // Shorthand for Add with a newly generated id.
            return Add(ObjectId.NewId());
        }
        
        /// <summary>
        /// Create new object with defined <paramref name="id"/> and adds it to the current collection. 
        /// </summary>
        /// <param name="id">Id of the new object</param>
        /// <returns>New instance of ReportingReportRoleSetting object.</returns>
        public ReportingReportRoleSetting Add(ObjectId id)
        {
            ReportingReportRoleSetting member = null;
            // A read-only collection throws CollectionIsReadOnlyException. If the factory returns
            // null or an already valid object, nothing is added and null is returned.
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateReportingReportRoleSetting(id);

                if (obj != null && !obj.IsValid)
                {
                    // The order is fixed: the new object is initialized, its parent id is set,
                    // which also reapplies the parent, and only then is it added to the
                    // collection.
                    obj.InitNewObject();
                    obj.IDFolderReport = ParentObject.Id;
                    AddMemberToCollection(obj, true);
                    member = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            
            return member;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored for read-only collections and when a refresh is requested.
            // For example, a read-only filtered view never gains members this way.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index]; 
                var member = Repository.Factory.CreateReportingReportRoleSetting(id);

                // Only an instance that is not yet valid is filled from the notification and
                // added. An existing valid instance is left untouched.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        public ReportingReportRoleSettingsViewFactory  ViewFactory
        {
            get
            {
                // A new view factory bound to this collection is created on each read.
                return new ReportingReportRoleSettingsViewFactory(this);
            }
        }

        public ReportingReportRoleSettingBulk CreateBulk()
        {
			// The bulk is created with parent index -1 and no parent getter, so its records are
			// not linked to a parent object.
			return new ReportingReportRoleSettingBulk(-1, null);
		}
		
        public void AddMany(ReportingReportRoleSettingBulk bulk)
		{
			// Read-only collections throw. Otherwise the bulk is executed, and only returned ids
			// that BelongsToCollection accepts become members, loaded as new objects.
			if (!IsReadOnly)
			{
                var collectionBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var ids = collectionBulk.Execute(GetObjectType());
                CreateMembers(ids.Where(BelongsToCollection), DataLoadingType.CreateNewObjects);
			}
			else
			{
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

        public IBulkGeneralLoad<ReportingReportRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.CopyOfData)
        {
            // General loading serves the IBulkGeneralLoad contract. CreateBulkForCollectionLoading
            // below uses the ForLoading type over the same collection.
            return new ReportingReportRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.CopyOfData)
        {
            return new ReportingReportRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        public sealed class ReportingReportRoleSettingsViewFactory : CollectionViewFactory<ReportingReportRoleSettings, ReportingReportRoleSetting>
        {
			internal ReportingReportRoleSettingsViewFactory(ReportingReportRoleSettings collection) : base(collection)
			{
			}

			public ReportingReportRoleSettings CreateFilteredView(SelectionFilter filter)
			{
				// A null filter fails validation before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

                ReportingReportRoleSettings collection = Collection.Repository.Factory.CreateReportingReportRoleSettings(null, true);
				if (collection != null)
				{
					// The view starts from the source collection, adds the filter text as a custom
					// filter, and is made read-only. Adds and notifications are then refused or
					// ignored.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());

					collection.IsReadOnly = true;
				}

				return collection;
			}
        }
        
        private sealed class ReportingReportRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingReportRoleSettings>
		{
			private readonly ReportingReportRoleSettings _collection;

            internal ReportingReportRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingReportRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType) :
			    base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReportRoleSetting, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
                // Loads into the existing collection's bulk access with false.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportRoleSetting.PropertiesOwner, false);
			}
        	
			public ReportingReportRoleSettings LoadToCollection()
			{
                // Loads into a fresh parentless collection with true, then returns that
                // collection.
                var collection = Repository.Factory.CreateReportingReportRoleSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportRoleSetting.PropertiesOwner, true);
				
				return collection;
			}
		}
    }

}
