using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container for each <see cref="ModelMemberRelation"/>
	/// </summary>
	public class ModelMemberRelations : DataCollectionBase<ModelMemberRelation>
	{
		/// <summary>
		/// Gets an existing ModelMemberRelation from the cache if currently loaded.
		/// If not, creates a new collection and returns a single object. This method is for internal use.
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="id">The identifier.</param>
		/// <returns>ModelMemberRelation</returns>
		internal static ModelMemberRelation GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache or the store.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelMemberRelation obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache is tried first, for the library's repository user. Only on a miss does
				// a one-object collection get built and loaded.
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency)) return obj;

				ModelMemberRelations instance = repository.Factory.CreateModelMemberRelations(null, true);
				if (instance != null)
				{
					instance.Init(id);
					// GetOnlyOne is used because the collection was initialised for this single
					// id.
					return instance.GetOnlyOne();
				}
			}
			return null;
		}

		#region .. Constructors ..

		/// <summary>
		/// Used when we need a collection that contains ModelMemberRelation objects as direct result
		/// </summary>
		protected internal ModelMemberRelations(DataObjectBase parent)
			: base(parent)
		{
		}
		#endregion

		#region .. Base Overrides ..

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelMemberRelation.ObjectType; } }

		#region .. CreateMember ..

		internal override ModelMemberRelation CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// Create object with this identity
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateModelMemberRelation( id);
			// The factory can hand back an object that is already valid, and then the loaded data
			// is ignored so existing in-memory state is not overwritten.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}
		#endregion
		#endregion
		#region .. Public methods ..
		/// <summary>
		/// Returns a new ModelMemberRelation added to the collection.
		/// </summary>
		public ModelMemberRelation Add()
		{
			// A fresh id is generated, and the new object is not saved here.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Returns a new ModelMemberRelation added to the collection.
		/// </summary>
		/// <param name="id">The id of the client.</param>
		public ModelMemberRelation Add(ObjectId id)
		{
			ModelMemberRelation newobj = null;

			if (!IsReadOnly)
			{
				var obj = Repository.Factory.CreateModelMemberRelation(id);
				// If the factory returns null or an already valid object, nothing is added and the
				// method returns null instead of throwing.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();
					// The parent is set only when the owner is a ModelMember. A relation added
					// through any other owner has no parent member.
					if (ParentObject is ModelMember)
					{
						obj.ParentMember = ((ModelMember)ParentObject);
					}
					AddMemberToCollection(obj, true);
					newobj = obj;
				}
			}
			else
				throw (new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor));

			return newobj;
		}
		#endregion
		#region .. OnObject ..

		/// <summary>
		/// Posts the object notification.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections already waiting for a refresh ignore insert
			// notifications. The refresh reloads them anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

				ModelMemberRelation obj = Repository.Factory.CreateModelMemberRelation(id);
				if (obj != null && !obj.IsValid)
				{
					// local copy from db is always saved
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}
		#endregion

		/// <summary>
		/// A new factory is made on every access, and it keeps only a reference to this collection.
		/// </summary>
		public ModelMemberRelationsViewFactory ViewFactory { get { return new ModelMemberRelationsViewFactory(this); } }

		/// <summary>
		/// The view manager for the collection
		/// </summary>
		public sealed class ModelMemberRelationsViewFactory : CollectionViewFactory<ModelMemberRelations, ModelMemberRelation>
		{
			internal ModelMemberRelationsViewFactory(ModelMemberRelations collection) : base(collection) { }
			
			/// <summary>
			/// Creates the filtered view.
			/// </summary>
			/// <param name="filter">The filter.</param>
			/// <returns></returns>
			public ModelMemberRelations CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				// The view is a separate collection that starts from the source collection. The
				// filter is added as text, and the view is then locked against Add.
				ModelMemberRelations filteredcol = Collection.Repository.Factory.CreateModelMemberRelations(null,true);
				if (filteredcol != null)
				{
					filteredcol.Init(Collection);
					filteredcol.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredcol.IsReadOnly = true;
				}
				return filteredcol;
			}
		}
	}
}
