using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Sets the authorization objects that the role has access to.
	/// </summary>
	// EntityType = APPLICATIONPLANNINGROLEAUTHORIZATIONOBJECT, ObjectType = ApplicationPlanningRoleAuthorizationObject
	[DataContract(Namespace = Constants.DataContractNamespace, Name = Constants.DataContractNamePrefix + "ApplicationPlanningRoleAuthorizationObjects")]
	public class ApplicationPlanningRoleAuthorizationObjects : DataCollectionBase<ApplicationPlanningRoleAuthorizationObject>
	{
		// Internal factory based method to get a collection member
		// Note that the type parameter T is explicitly given in the derived classes
		internal static ApplicationPlanningRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationPlanningRoleAuthorizationObject obj;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache check is made for the repository user of this registration. Only on a
				// miss is a parentless collection filtered to this single id and loaded from
				// storage.
				if (repository.Cache.GetObjectIfVisible<ApplicationPlanningRoleAuthorizationObject>(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}
                else
                {
                    //if obj not exist in cache, try to pull data from database.
                    ApplicationPlanningRoleAuthorizationObjects objs = repository.Factory.CreateApplicationPlanningRoleAuthorizationObjects(null, true);
                    if (objs != null)
                    {
                        objs.Init(id);
                        return objs.GetOnlyOne();
                    }
                }
			}

			return null;
		}

		#region [  CONSTRUCTORS  ]

		protected internal ApplicationPlanningRoleAuthorizationObjects(DataObjectBase parent) : base(parent)
		{
		}

		#endregion
		#region [  EDIT OBJECT METHODS  ]

		#endregion
		#region [  LIFE CYCLE RELATED METHODS  ]

		#endregion
		#region [  CLASS METHODS  ]

		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get
			{
				return ApplicationPlanningRoleAuthorizationObject.ObjectType;
			}
		}

		// Internal factory based method to create a collection member
		// Note that the type parameter T is explicitly given in the derived classes
		internal override ApplicationPlanningRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// Slot 0 of the loaded row holds the member Id.
			var memberId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var member = Repository.Factory.CreateApplicationPlanningRoleAuthorizationObject(memberId);

			// The factory may return an instance that is already valid, for example one held in a
			// cache, and its data is then left as is.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			return member;
		}

		public ApplicationPlanningRoleAuthorizationObject Add()
		{
			return Add(ObjectId.NewId());
		}


		public ApplicationPlanningRoleAuthorizationObject Add(ObjectId id)
		{
			ApplicationPlanningRoleAuthorizationObject result = null;

			// A read-only collection, such as a filtered view, throws instead of adding.
			if (this.IsReadOnly == false)
			{
				var member = Repository.Factory.CreateApplicationPlanningRoleAuthorizationObject(id);
				// Returns null when the factory gives back an already valid object for this id, so
				// a duplicate id adds nothing.
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();
					// In a parentless collection the new link gets no role until the caller sets
					// one.
					if (this.ParentObject is ApplicationPlanningRole)
					{
						member.ApplicationPlanningRole = (ApplicationPlanningRole)this.ParentObject;
					}

					AddMemberToCollection(member, true);
					result = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}

			return result;
		}

		#endregion
		#region [  NOTIFICATION EVENT HANDLERS  ]

		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting on a refresh ignore inserts, since a reload
			// will include them.
			if (!this.IsReadOnly && !this.IsRefreshRequested)
			{
				var memberId = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				var member = Repository.Factory.CreateApplicationPlanningRoleAuthorizationObject(memberId);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

		#endregion
		#region [  PUBLIC PROPERTIES AND METHODS  ]

		/// <summary>
		/// Gets the view factory for the current collection.
		/// </summary>
		public ApplicationPlanningRoleAuthorizationObjectsViewFactory ViewFactory
		{
			get
			{
				return new ApplicationPlanningRoleAuthorizationObjectsViewFactory(this);
			}
		}

		/// <summary>
		/// Provides facilities to produce filtered views for a collection.
		/// </summary>
		public sealed class ApplicationPlanningRoleAuthorizationObjectsViewFactory : CollectionViewFactory<ApplicationPlanningRoleAuthorizationObjects, ApplicationPlanningRoleAuthorizationObject>
		{
			internal ApplicationPlanningRoleAuthorizationObjectsViewFactory(ApplicationPlanningRoleAuthorizationObjects collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates a filtered data only view for the <c>ApplicationPlanningRoleAuthorizationObjects</c> collection.
			/// The filter is also stored in the selection settings of the resulted collection so that
			/// it can be used at a later re-selection of the data.
			/// </summary>
			/// <param name="filter">The object that defines the search criterion.</param>
			/// <returns>A filtered view of the collection.</returns>
			public ApplicationPlanningRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				// The view is a new collection that takes the source's selection and adds the
				// filter text to it. It is marked read-only, so Add on it throws.
				var result = Collection.Repository.Factory.CreateApplicationPlanningRoleAuthorizationObjects(null, true);

				if (result != null)
				{
					result.Init(Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					result.IsReadOnly = true;
				}

				return result;
			}
		}

		#endregion
	}
}
