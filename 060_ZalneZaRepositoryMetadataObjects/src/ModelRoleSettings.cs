#region Using Directives

using System;
using System.Linq;
using System.Collections;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Collection of ModelRoleSetting objects.
	/// </summary>
	public class ModelRoleSettings : DataCollectionBase<ModelRoleSetting>
	{
		/// <summary>
		/// Returns a <see cref="ModelRoleSettings"/> instance, filled with one <see cref="ModelRoleSetting"/> from database, with the provided ObjectId.
		/// Can return <c>null</c>.
		/// </summary>
		internal static ModelRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id short-circuits to null without touching the cache or the
			// database.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelRoleSetting lObject;
				UserDescriptor lUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache is asked first, per repository user, so an object already loaded and
				// visible to that user is returned without a database round trip.
				if (repository.Cache.GetObjectIfVisible<ModelRoleSetting>(lUser, id, out lObject, checkTypeConsistency))
				{
					return lObject;
				}

				// Only when the cache has no visible copy is a parentless collection created and
				// filled with the single row matching the id.
				var lColl = repository.Factory.CreateModelRoleSettings(null, true);
				if (lColl != null)
				{
					lColl.Init(id);
					return lColl.GetOnlyOne();
				}
			}
			return null;
		}

		#region Constructor

		/// <summary>
		/// Primitive constructor.
		/// </summary>
		protected internal ModelRoleSettings(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Protected Properties

		/// <summary>
		/// Gets the object type descriptor.
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelRoleSetting.ObjectType; }
		}

		#endregion Protected Properties

		#region Overridden members

		/// <summary>
		/// Creates a new ModelRoleSetting object from raw (database) data.
		/// </summary>
		internal override ModelRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is read through its string form, so any raw value type the loader
			// delivers becomes an ObjectId the same way.
			ObjectId lId = new ObjectId(data[IdProperty.Index].ToString());
			var lObj = Repository.Factory.CreateModelRoleSetting(lId);
			// The factory may hand back an instance that is already valid; its data is kept and
			// only an uninitialised instance is filled from the raw row.
			if ((lObj != null) && !lObj.IsValid)
			{
				lObj.InitObjectData(data, loadingType);
			}
			return lObj;
		}

		#endregion

		#region Collection management

		/// <summary>
		/// Adds a new ModelRoleSetting to the collection.
		/// </summary>
		public ModelRoleSetting Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new ModelRoleSetting to the collection with predefined Id.
		/// </summary>
		public ModelRoleSetting Add(ObjectId id)
		{
			ModelRoleSetting lObj = null;
			// A read-only collection, such as a filtered view, rejects additions with an exception
			// rather than returning null.
			if (IsReadOnly == false)
			{
				lObj = Repository.Factory.CreateModelRoleSetting(id);
				if ((lObj != null) && !lObj.IsValid)
				{
					lObj.InitNewObject();
					// A new setting is tied to its parent by taking the parent's Id as IDRole, so
					// this collection must have a parent object.
					lObj.IDRole = ParentObject.Id;
					AddMemberToCollection(lObj, true);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return lObj;
		}

		#endregion

		#region Events

		internal void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Inserts announced by notification are ignored on read-only views and while a refresh
			// is pending, since the refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId lId = (ObjectId)notification.Data[IdProperty.Index];
				var lObj = Repository.Factory.CreateModelRoleSetting(lId);
				if ((lObj != null) && !lObj.IsValid)
				{
					lObj.InitObjectData(notification);
					AddMemberToCollection(lObj, true);
				}
			}
		}

		#endregion

		#region ModelRoleSettingsViewFactory...

		/// <summary>
		/// Gets a ModelRoleSettings factory to create derived views of this collection.
		/// </summary>
		public ModelRoleSettingsViewFactory ViewFactory
		{
			// A new factory is built on every access; it holds no state of its own beyond the
			// source collection.
			get { return new ModelRoleSettingsViewFactory(this); }
		}

		/// <summary>
		/// Represents a factory object that allows you to create new derived view instances of the <see cref="ModelRoleSettings"/> member collection.
		/// </summary>
		public sealed class ModelRoleSettingsViewFactory : CollectionViewFactory<ModelRoleSettings, ModelRoleSetting>
		{
			internal ModelRoleSettingsViewFactory(ModelRoleSettings collection) : base(collection) { }

			/// <summary>
			/// Creates a ModelRoleSettings view.
			/// </summary>
			/// <param name="filter">The filter used to initialize the view</param>
			/// <returns>A filtered <see cref="ModelRoleSettings"/> view of the collection object.</returns>
			public ModelRoleSettings CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				ModelRoleSettings lView = Collection.Repository.Factory.CreateModelRoleSettings(null, true);
				if (lView != null)
				{
					// The view is parentless, copies the source collection's selection, adds the
					// filter text and is then locked read-only, so Add on it throws.
					lView.Init(Collection);
					lView.SelectionSettings.CustomFilters.Add(filter.ToString());
					lView.IsReadOnly = true;
				}
				return lView;
			}
		}

		#endregion
	}
}
