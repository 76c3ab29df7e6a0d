/*
 * Holds one project data source record in the metadata repository. Scalar values live in a
 * property store reached through GetValue and SetValue, keyed by the descriptors on ObjectType,
 * and public setters validate each value before storing it. Links to other objects are stored as
 * ObjectIds and resolved again on every read through the matching GetOrSelect lookup. Two child
 * collections, settings and aliases, are created lazily. Once they exist, they receive
 * notifications, invalidation, bulk loads and recursive updates through the base-class overrides
 * below. Changing the database provider can replace the instance with a recreated one, and
 * changing IDProject reapplies the parent link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ProjectDataSource : DataObjectBase
	{
		// ObjectType
		public static readonly ObjectDescriptorClasses.ProjectDataSource ObjectType = ObjectDescriptors.ProjectDataSource;
		/// <summary>
		/// Each read asks the repository factory for a new history object, so nothing is cached
		/// here and repeated reads build repeated objects.
		/// </summary>
		public ProjectDataSourceHistories History
		{
			get { return Repository.Factory.CreateProjectDataSourceHistories(Repository, this); }
		}
		/// <summary>
		/// Raw provider id, writable only inside the assembly; unlike the DatabaseProvider setter
		/// it skips validation and does not trigger RecreateInstance.
		/// </summary>
		public ObjectId DatabaseProviderID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider); }
			internal set { SetValue(ObjectType.Properties.IDDatabaseProvider, value); }
		}
		
		public DatabaseProvider DatabaseProvider
		{
			get 
			{
				// The other reference getters pass the stored id straight to GetOrSelect, but this
				// one throws EmptyMemberPropertyException when the id is null or empty, so callers
				// never get a resolved provider for an unset id.
				ObjectId myVal = GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider);
				if (ObjectId.IsNullOrEmpty(myVal))
					throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "DatabaseProvider");
				return DatabaseProviders.GetOrSelect(this.Repository, myVal, true); 
			}
			// Order matters: the id must be stored before RecreateInstance runs, because that
			// method hands DatabaseProviderID to the factory to build the replacement instance,
			// and reversing the steps would rebuild with the old provider.
			set
			{ 
				ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseProvider, value, "DatabaseProvider"); 
				SetValue(ObjectType.Properties.IDDatabaseProvider, value.Id);
				RecreatedInstance = RecreateInstance();
			}
		}
		
		// Normal properties
		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); 
				SetValue(ObjectType.Properties.Name, value);
			}
		}
		
		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description"); 
				SetValue(ObjectType.Properties.Description, value);
			}
		}
		
		public string ConnectionString
		{
			get { return GetValue<string>(ObjectType.Properties.ConnectionString); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ConnectionString, value, "ConnectionString"); 
				SetValue(ObjectType.Properties.ConnectionString, value);
			}
		}
		
		public Nullable<int> ConnectionTimeout
		{
			get { return GetValue<Nullable<int>>(ObjectType.Properties.ConnectionTimeout); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.ConnectionTimeout, value , "ConnectionTimeout");
				SetValue(ObjectType.Properties.ConnectionTimeout, value);
			}
		}
		
		public string DatabasePath
		{
			get { return GetValue<string>(ObjectType.Properties.DatabasePath); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DatabasePath, value, "DatabasePath"); 
				SetValue(ObjectType.Properties.DatabasePath, value);
			}
		}
		
		/// <summary>
		/// Non-nullable int read; InitializeDefaultValues seeds it with 0, so a new object reads 0
		/// instead of an unset slot.
		/// </summary>
		public int ClusteringSlag
		{
			get { return GetValue<int>(ObjectType.Properties.ClusteringSlag); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.ClusteringSlag, value , "ClusteringSlag");
				SetValue(ObjectType.Properties.ClusteringSlag, value);
			}
		}
		
		public Nullable<int> SchemaTSRequest
		{
			get { return GetValue<Nullable<int>>(ObjectType.Properties.SchemaTSRequest); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.SchemaTSRequest, value , "SchemaTSRequest");
				SetValue(ObjectType.Properties.SchemaTSRequest, value);
			}
		}
		
		
		/// <summary>
		/// Seeded to false by InitializeDefaultValues, like IsProjectContentProtected.
		/// </summary>
		public bool UseLanguageOfUser
		{
			get { return GetValue<bool>(ObjectType.Properties.UseLanguageOfUser); }
			set
			{
				ValidatePropertyValue<bool>(ObjectType.Properties.UseLanguageOfUser, value , "UseLanguageOfUser");
				SetValue(ObjectType.Properties.UseLanguageOfUser, value);
			}
		}
		
		/// <summary>
		/// Seeded to 0 by InitializeDefaultValues, as is WinLocalTrans below.
		/// </summary>
		public int WebLocalTrans
		{
			get { return GetValue<int>(ObjectType.Properties.WebLocalTrans); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.WebLocalTrans, value , "WebLocalTrans");
				SetValue(ObjectType.Properties.WebLocalTrans, value);
			}
		}
		
		public int WinLocalTrans
		{
			get { return GetValue<int>(ObjectType.Properties.WinLocalTrans); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.WinLocalTrans, value , "WinLocalTrans");
				SetValue(ObjectType.Properties.WinLocalTrans, value);
			}
		}
		
		public Nullable<int> PlatoPlaceHolder
		{
			get { return GetValue<Nullable<int>>(ObjectType.Properties.PlatoPlaceHolder); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.PlatoPlaceHolder, value , "PlatoPlaceHolder");
				SetValue(ObjectType.Properties.PlatoPlaceHolder, value);
			}
		}
		
		public Nullable<int> PlatoUIDGeneration
		{
			get { return GetValue<Nullable<int>>(ObjectType.Properties.PlatoUIDGeneration); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.PlatoUIDGeneration, value , "PlatoUIDGeneration");
				SetValue(ObjectType.Properties.PlatoUIDGeneration, value);
			}
		}
		
		/// <summary>
		/// The parent hook runs after SetValue because OnObjectParentChanged reads IDProject back
		/// from the raw data; calling it first would apply the previous parent.
		/// </summary>
		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject"); 
				SetValue(ObjectType.Properties.IDProject, value);
				OnObjectParentChanged(CurrentUser);
			}
		}
		
		/// <summary>
		/// Resolved from the stored IDProject on every read; there is no setter, so re-parenting
		/// goes through IDProject, which also fires the parent-change hook.
		/// </summary>
		public Project Project
		{
			get 
			{
				return Projects.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); 
			}
		}
		
		public ObjectId XMLDefinitionID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
			internal set { SetValue(ObjectType.Properties.IDXMLDefinition, value); }
		}
		
		public XMLType XMLDefinition
		{
			get 
			{
				return XMLTypes.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition), true); 
			}
			set
			{ 
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "XMLDefinition"); 
				// A null XMLType clears the stored id instead of throwing; the auth-type,
				// provider-type and content setters below follow the same pattern.
				ObjectId myVal = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDXMLDefinition, myVal);
			}
		}
		
		
		/// <summary>
		/// Enum view over the same stored id as DatabaseAuthenticationTypeID and
		/// DatabaseAuthenticationType. A null id reads as Unknown, and any other id is mapped by
		/// the extender. This setter writes the converted id without calling
		/// ValidateObjectPropertyValue.
		/// </summary>
		public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
		{ 
			get 
			{
				ObjectId val = GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);
				if (val != null)
					return ExtenderEDatabaseAuthenticationType.Convert(val);
				else
					return EDatabaseAuthenticationType.Unknown;
			}
			set { SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, ExtenderEDatabaseAuthenticationType.Id(value)); }
		}

		public ObjectId DatabaseAuthenticationTypeID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType); }
			internal set { SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, value); }
		}

		public DatabaseAuthenticationType DatabaseAuthenticationType
		{
			get 
			{
				return DatabaseAuthenticationTypes.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType), true); 
			}
			set
			{ 
				ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseAuthenticationType, value, "DatabaseAuthenticationType"); 
				ObjectId myVal = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, myVal);
			}
		}
		
		
		
		public ObjectId DatabaseProviderTypeID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProviderType); }
			internal set { SetValue(ObjectType.Properties.IDDatabaseProviderType, value); }
		}
		
		public DatabaseProviderType DatabaseProviderType
		{
			get 
			{
				return DatabaseProviderTypes.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProviderType), true); 
			}
			set
			{ 
				ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseProviderType, value, "DatabaseProviderType"); 
				ObjectId myVal = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDDatabaseProviderType, myVal);
			}
		}
		
		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
		}
		
		public ProjectContent ProjectContent
		{
			get 
			{
				return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); 
			}
			set
			{ 
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent"); 
				ObjectId myVal = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, myVal);
			}
		}
		
		
		/// <summary>
		/// Stored as a plain int and cast on read. Because InitializeDefaultValues stores 0, an
		/// untouched object reads whichever enum member has value 0.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
		
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value , "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}
		
		public string XML
		{
			get { return GetValue<string>(ObjectType.Properties.XML); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.XML, value, "XML"); 
				SetValue(ObjectType.Properties.XML, value);
			}
		}
		
		
		// child objects
		ProjectDataSourceSettings _collProjectDataSourceSettings;
		ProjectAliass _collProjectAliass;

		//
		// public methods
		// 
		public ProjectDataSourceSetting CreateUserSetting(bool checkin = false)
		{
			// The factory is called here with true, whereas the lazy collection property passes
			// false; if the factory returns null, no setting is created and null is returned.
			ProjectDataSourceSettings settings = Repository.Factory.CreateProjectDataSourceSettings(this, true);
			if (settings == null)
				return null;
			ProjectDataSourceSetting projectDSSetting = settings.Add();
			// The new setting is tied to the current metadata user, optionally checked in at once,
			// and then handed to the parent Project, which replaces that user's existing setting
			// for this data source.
			projectDSSetting.AuthorizationObject = this.Metadata.User;
			if (checkin)
				projectDSSetting.Checkin(true);

			Project.ReplaceUserProjectDataSourceSetting(this, projectDSSetting);
			return projectDSSetting;
		}

		public ProjectDataSourceSetting GetEffectiveSetting(Reporting reporting)
		{
			// The choice of setting is made entirely by the parent project; resolving Project here
			// looks up the parent by IDProject.
			return Project.GetEffectiveDataSourceSetting(this, reporting);
		}

		//
		// object metadata
		//
		public override string IdentificationName
		{
			// Reads the same stored value as Name.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		//
		// implementation
		//
		internal override int InitialCapacity { get { return 21; } }
		internal override int InitialLazyCapacity { get { return 1; } }
		protected override bool MakeNameUnique { get { return true; } }
		
		internal override void Cleanup()
		{
			// Dropping the fields makes the next property access build fresh collections, and the
			// raw property data is invalidated along with them.
			_collProjectDataSourceSettings = null;
			_collProjectAliass = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// Only collections already created are forwarded; one never built has no cached state
			// to invalidate.
			if (_collProjectDataSourceSettings != null)
				_collProjectDataSourceSettings.Invalidate(recursive, keepPrivateData, invalidationType);

			if (_collProjectAliass != null)
				_collProjectAliass.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collProjectDataSourceSettings != null)
				_collProjectDataSourceSettings.UnloadLazyProperties(true);

			if (_collProjectAliass != null)
				_collProjectAliass.UnloadLazyProperties(true);
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor objType = notification.ObjectTypePacket.Unwrap();
			// Notifications go to the single collection matching the child's descriptor and the
			// method returns after the first match. If that collection was never created the
			// notification is ignored, since a later first access loads current data anyway.
			if (_collProjectDataSourceSettings != null && objType.Equals(ObjectDescriptors.ProjectDataSourceSetting))
			{
				_collProjectDataSourceSettings.OnObjectAdded(notification);
				return;
			}
			if (_collProjectAliass != null && objType.Equals(ObjectDescriptors.ProjectAlias))
			{
				_collProjectAliass.OnObjectAdded(notification);
				return;
			}
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collProjectDataSourceSettings != null && childObjectType.Equals(ObjectDescriptors.ProjectDataSourceSetting))
			{
				// After a bulk insert the matching collection is invalidated, non-recursively and
				// keeping private data, instead of taking each new child in one by one.
				_collProjectDataSourceSettings.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
			if (_collProjectAliass != null && childObjectType.Equals(ObjectDescriptors.ProjectAlias))
			{
				_collProjectAliass.Invalidate(false, true, InvalidationType.Normal);
				return;
			}
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objType = dataObject.GetObjectType();
			if (objType.Equals(ObjectDescriptors.ProjectDataSourceSetting))
				return (_collProjectDataSourceSettings != null || initializeCollection) && this.ProjectDataSourceSettings.Add(dataObject);
			if (objType.Equals(ObjectDescriptors.ProjectAlias))
				return (_collProjectAliass != null || initializeCollection) && this.ProjectAliass.Add(dataObject);
			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object returns true without saving anything. Its own data is written only
			// when it is checked out or new. Then, when recursive, settings are updated before
			// aliases, and the first failure returns false so the later steps are skipped.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

				if (recursive)
				{
					if (_collProjectDataSourceSettings != null && !_collProjectDataSourceSettings.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

				if (recursive)
				{
					if (_collProjectAliass != null && !_collProjectAliass.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}

			}
			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match; otherwise the parent's Id is compared with the
			// IDProject value stored for the given user.
			if (parentObject == null)
				return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
				return true;
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Reads IDProject for the given user from raw data, which is why the IDProject setter
			// stores the value before calling here.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Goes through the properties, so a collection is created whenever the bulk data holds
			// its child type.
			if(bulkData.ContainsKey(ProjectDataSourceSetting.ObjectType))
			    this.ProjectDataSourceSettings.LoadDataFromBulk(bulkData);
			if(bulkData.ContainsKey(ProjectAlias.ObjectType))
			    this.ProjectAliass.LoadDataFromBulk(bulkData);
		}
		/// <summary>
		/// Set by the DatabaseProvider setter; RecreateInstance hands it back when this instance
		/// has already been invalidated by recreation.
		/// </summary>
		protected ProjectDataSource RecreatedInstance { get; private set; }
		protected ProjectDataSource RecreateInstance()
		{
			// For an invalid object, the earlier replacement is returned if the raw data is
			// flagged Recreated; otherwise InvalidMemberException is thrown.
			if (!IsValid)
			{
				if (RawData.CheckStatus(RawDataStatus.Recreated, false))
					return RecreatedInstance;
				throw new InvalidMemberException(this.GetType(), this.GetObjectType(), this.Id);
			}

			// When the type-determinant recreation flag is off, or when running as a service, the
			// object stays itself; otherwise the factory builds a new instance from the same Id
			// and the provider id just stored.
			if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
				return this;

			return RecreateInstance(() => this.Repository.Factory.CreateProjectDataSource(this.Id, this.DatabaseProviderID));
		}

		/// <summary>
		/// Only the non-nullable slots and Name get defaults; nullable ints and reference ids are
		/// left as they are, so their getters return whatever the store holds for an unset slot.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ClusteringSlag.Index] = 0;
			data[ObjectType.Properties.UseLanguageOfUser.Index] = false;
			data[ObjectType.Properties.WebLocalTrans.Index] = 0;
			data[ObjectType.Properties.WinLocalTrans.Index] = 0;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		internal override ContentObjectSetting ContentSetting
		{
			// Built new on every read, and each read resolves ProjectContent through its lookup
			// again.
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		//
		// embedded hierarchies
		//
		public ProjectDataSourceSettings ProjectDataSourceSettings
		{
			get
			{
				// EnsureInitialized fills the field from the lambda. An object with no Id gets a
				// null collection; otherwise the collection copies the partial-load flag and is
				// initialised with the child's IDProjectDataSource property and this Id as an
				// upper-cased string.
				return EnsureInitialized(ref _collProjectDataSourceSettings,
					() =>
					{
						ProjectDataSourceSettings coll = null;
						if (this.Id != null)
						{
							coll = Repository.Factory.CreateProjectDataSourceSettings(this, false);
							coll.IsPartiallyLoaded = this.IsPartiallyLoaded;
							coll.Init(ProjectDataSourceSetting.ObjectType.Properties.IDProjectDataSource, this.Id.ToString().ToUpper());
						}
						return coll;
					});
			}
		}

		public ProjectAliass ProjectAliass
		{
			get
			{
				// Same lazy pattern as ProjectDataSourceSettings, keyed on the alias's
				// IDProjectDataSource property.
				return EnsureInitialized(ref _collProjectAliass,
					() =>
					{
						ProjectAliass coll = null;
						if (this.Id != null)
						{
							coll = Repository.Factory.CreateProjectAliass(this, false);
							coll.IsPartiallyLoaded = this.IsPartiallyLoaded;
							coll.Init(ProjectAlias.ObjectType.Properties.IDProjectDataSource, this.Id.ToString().ToUpper());
						}
						return coll;
					});
			}
		}

		/// <summary>
		/// Not public; the code above obtains instances through Repository.Factory, as
		/// RecreateInstance does.
		/// </summary>
		protected internal ProjectDataSource()
		{}
	}
}
