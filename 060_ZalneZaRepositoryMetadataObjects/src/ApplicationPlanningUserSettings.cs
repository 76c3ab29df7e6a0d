/*
 * Holds a collection of project or model user settings and gives single-object lookup by id.
 * Lookup checks the repository cache for the current repository user first. If that misses, it
 * builds an unparented collection, initialises it with the id and takes its only member. Members
 * come from three routes: loaded data rows through CreateMember, Add for new rows tied to the
 * parent object, and insert notifications through OnObjectAdded. The view factory builds filtered
 * copies that are read-only.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>List Class.</summary>
	public class ApplicationPlanningUserSettings : DataCollectionBase<ApplicationPlanningUserSetting>
	{
	
		/// <summary>
		/// Returns null for a null or empty id. If the cache has a visible object, it is returned
		/// without a query. Otherwise null is returned when the factory yields no collection.
		/// </summary>
		internal static ApplicationPlanningUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

		    ApplicationPlanningUserSetting applicationPlanningUserSetting;
			UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);			
		    if (repository.Cache.GetObjectIfVisible(user, id, out applicationPlanningUserSetting, checkTypeConsistency))
                return applicationPlanningUserSetting;

		    ApplicationPlanningUserSettings list = repository.Factory.CreateApplicationPlanningUserSettings(null, true);
			if (list != null)
			{
				list.Init(id);
				return list.GetOnlyOne();
			}
			
			return null;
		}

		protected internal ApplicationPlanningUserSettings(DataObjectBase parent) : base (parent) { }		
		internal override ObjectDescriptor ContentTypeDescriptor {get {return ApplicationPlanningUserSetting.ObjectType;}}
		/// <summary>
		/// The id is parsed from the string form of the row's Id slot. A factory instance that is
		/// already valid is returned as it is, and the row data does not overwrite it.
		/// </summary>
		internal override ApplicationPlanningUserSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			ApplicationPlanningUserSetting applicationPlanningUserSetting = this.Repository.Factory.CreateApplicationPlanningUserSetting(id);
			if (applicationPlanningUserSetting != null && applicationPlanningUserSetting.IsValid == false)
				applicationPlanningUserSetting.InitObjectData(data, loadingType);
			return applicationPlanningUserSetting;
		}
		
		/// <summary>
		/// Create new member and add to collection with new id
		/// </summary>
		/// <returns>New member created or an exception</returns>
		public ApplicationPlanningUserSetting Add()
		{
			// Creates a new id each time, so repeated calls add separate members.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Create new member and add to collection with requested id
		/// </summary>
		/// <param name="id">Object Id</param>
		/// <returns>New member created or an exception</returns>
		public ApplicationPlanningUserSetting Add(ObjectId id)
		{
			// Throws on a read-only collection. It returns null without throwing when the factory
			// gives null or an object that is already valid.
			ApplicationPlanningUserSetting applicationPlanningUserSetting = null;

			// Make sure collection is read_write before adding new object. 
			if (!this.IsReadOnly)
			{
				ApplicationPlanningUserSetting created = this.Repository.Factory.CreateApplicationPlanningUserSetting(id);
				if (created != null && created.IsValid == false)
				{
				    // InitNewObject runs first. Then the parent id is set, which validates it and
				    // applies parent changes. Only after that is the object added to the
				    // collection.
				    created.InitNewObject();
					created.IDProjectOrModel = ParentObject.Id;
					this.AddMemberToCollection(created, true);
					applicationPlanningUserSetting = created;
				}
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			}
			return applicationPlanningUserSetting;
		}
		
		/// <summary>
		/// Notifications are ignored while the collection is read-only or a refresh has been
		/// requested. A notification for an object whose instance is already valid adds nothing.
		/// </summary>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (IsReadOnly==false && IsRefreshRequested == false)
			{
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				ApplicationPlanningUserSetting applicationPlanningUserSetting = this.Repository.Factory.CreateApplicationPlanningUserSetting(id);
				if (applicationPlanningUserSetting != null && applicationPlanningUserSetting.IsValid == false)
				{
					applicationPlanningUserSetting.InitObjectData(notification);
					this.AddMemberToCollection(applicationPlanningUserSetting, true);
				}
			}
		}
	
		/// <summary>
		/// Read only property to retrieve Object filtered view factory
		/// </summary>
		public ApplicationPlanningUserSettingsViewFactory ViewFactory { get { return new ApplicationPlanningUserSettingsViewFactory(this);} }
		public sealed class ApplicationPlanningUserSettingsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ApplicationPlanningUserSettings,ApplicationPlanningUserSetting>
		{
		    internal ApplicationPlanningUserSettingsViewFactory(ApplicationPlanningUserSettings collection) : base(collection) { }
			/// <summary>
			/// Create filtered view of this collection
			/// </summary>
			/// <param name="filter">Selection filter containing selection filter condition related with the property Index.</param>
			/// <returns>An new view of this collection</returns>
			public ApplicationPlanningUserSettings CreateFilteredView(ZalneZa.Repository.Common.SelectionFilter filter)
			{
				// A null filter is rejected before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);
			    
				// The view starts from this collection and adds the filter text to its custom
				// filters. It is then marked read-only, so Add on the view throws
				// CollectionIsReadOnlyException. If the factory yields no collection, null is
				// returned.
				ApplicationPlanningUserSettings list = Collection.Repository.Factory.CreateApplicationPlanningUserSettings(null, true);
				if (list != null)
				{
				    list.Init(Collection);
				    list.SelectionSettings.CustomFilters.Add(filter.ToString());
				    list.IsReadOnly = true;
				}
				return list;
			}
		}
	}
		
} 
