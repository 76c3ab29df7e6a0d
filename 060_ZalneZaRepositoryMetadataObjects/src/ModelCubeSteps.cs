namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Log;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.View;

	/// <summary>
	/// Represents a typed collection of type ModelCubeStep that is used to construct a <see cref="Repository"/> query.
	/// </summary>
	public class ModelCubeSteps : DataCollectionBase<ModelCubeStep>
	{
		#region Internal members

		/// <summary>
		/// Gets the specified data object from the internal cache or teh server.
		/// </summary>
		/// <param name="repository">The repository object.</param>
		/// <param name="id">The object identifier.</param>
		/// <param name="checkTypeConsistency">True to check type consistency between the specified identifier and the corresponding content type.</param>
		/// <returns></returns>
		internal static ModelCubeStep GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id gives null with no cache or server access.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelCubeStep obj;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cached step visible to the user is returned without a server round trip.
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}
				// A collection with no parent is used so the query is not limited to one cube.
				var objCollection = repository.Factory.CreateModelCubeSteps(null,true);
				if (objCollection != null)
				{
					objCollection.Init(id);
					// Initialised from one id, the collection should yield at most that step.
					return objCollection.GetOnlyOne();
				}
			}
			return null;
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelCubeSteps" /> collection.
		/// </summary>
		/// <param name="parent">The parent object where this collection belongs. <remark>Must be null if you do not pass null for parameter repository.</remark></param>
		protected internal ModelCubeSteps(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region ContentTypeDescriptor

		/// <summary>
		/// Gets the <see cref="ObjectDescriptor"/> which describes the metadata object wrapped by the current collection.
		/// </summary>
		/// <value>The content type descriptor.</value>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return (ModelCubeStep.ObjectType); }
		}

		#endregion

		#region CreateMember

		/// <summary>
		/// Creates a strongly-typed object and initilize its data with the specified collection of values.
		/// </summary>
		/// <param name="data">The object property values.</param>
		/// <param name="loadingType">The data loading type.</param>
		/// <returns>The created object.</returns>
		internal override ModelCubeStep CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The Id slot is converted through its string form, so it must parse as an ObjectId.
			var id = new ObjectId(data[IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateModelCubeStep(id);
			// An already valid instance from the factory is returned without being overwritten.
			if (obj != null && !obj.IsValid)
			{
                obj.InitObjectData(data, loadingType);
			}
			return obj;
		}

		#endregion

		#endregion

		#region Public members

		#region Add

		/// <summary>
		/// Adds a new <see cref="ModelCubeStep"/> object to the collection.
		/// </summary>
		/// <returns>The added <see cref="ModelCubeStep"/> object.</returns>
		public ModelCubeStep Add()
		{
			return (Add(ObjectId.NewId()));
		}

		/// <summary>
		/// Adds a new <see cref="ModelCubeStep"/> object to the collection using the specified identifier.
		/// </summary>
		/// <param name="id">The <see cref="ModelCubeStep"/> unique identifier.</param>
		/// <returns>The added <see cref="ModelCubeStep"/> object.</returns>
		/// <exception cref="AlreadyPresentInParentCollectionException">An identical object is already present in this collection.</exception>
		public ModelCubeStep Add(ObjectId id)
		{
			ModelCubeStep obj = null;
			// A read-only collection such as a filtered view throws here.
			if (!IsReadOnly)
			{
				var newObj = Repository.Factory.CreateModelCubeStep(id);
				if (newObj != null && !newObj.IsValid)
				{
					// Initial objet
					newObj.InitNewObject();
					// Setting IDModelCube also runs the parent-change handling, so ParentObject
					// must be a loaded cube.
					newObj.IDModelCube = ParentObject.Id;
					// Add to collection
					AddMemberToCollection(newObj, true);
					obj = newObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return obj;
		}

		#endregion

		#region OnObjectAdded

		/// <summary>
		/// Handles the creation of a new object to update the cache and the collections. This method is internal because it should not be used
		/// by code outside the <see cref="Repository"/> object.
		/// </summary>
		/// <param name="notification">The notification includes all the data related to the object creation.</param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting for a refresh skip the notification; the
			// refresh picks the object up.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[IdProperty.Index];
				var obj = Repository.Factory.CreateModelCubeStep(id);
				// An object already known to the factory as valid is not added again.
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}

		#endregion

		#endregion

		#region ViewFactory

		/// <summary>
		/// Gets the object responsible to create new instance of this collection as filtered view.
		/// </summary>
		public ModelCubeStepsViewFactory ViewFactory
		{
			// A fresh factory is returned on each access.
			get { return new ModelCubeStepsViewFactory(this); }
		}

		/// <summary>
		/// Represents the view factory for the <see cref="ModelCubeSteps"/>.
		/// </summary>
		/// <seealso cref="ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory&lt;ZalneZa.Repository.Metadata.Objects.ModelCubeSteps,ZalneZa.Repository.Metadata.Objects.ModelCubeStep&gt;" />
		public sealed class ModelCubeStepsViewFactory : CollectionViewFactory<ModelCubeSteps, ModelCubeStep>
		{
			#region Internal members

			/// <summary>
			/// Initializes a new instance of the <see cref="ModelCubeStepsViewFactory"/> class.
			/// </summary>
			/// <param name="collection">The collection.</param>
			internal ModelCubeStepsViewFactory(ModelCubeSteps collection)
				: base(collection)
			{
			}

			#endregion

			#region Public members

			/// <summary>
			/// Creates and initializes a new instance of the <see cref="ModelCubeSteps">collection</see> that is a filtered view of the specified collection.
			/// <remarks>It does not result in any communication with the Repository Service.</remarks>
			/// </summary>
			/// <param name="filter">The selection filter used to create the filtered view.</param>
			/// <returns>The retrieved filtered collection.</returns>
			public ModelCubeSteps CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				// The view is built without a parent and then filled from the source collection,
				// so no server call is needed.
				var view = Collection.Repository.Factory.CreateModelCubeSteps(null,true);
				if (view != null)
				{
					view.Init(Collection);
					// The filter is kept as its string form among the custom filters.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}

			#endregion
		}

		#endregion
	}
}
