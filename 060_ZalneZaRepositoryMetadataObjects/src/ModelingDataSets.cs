/*
 * Holds the ModelingDataSet members of one parent object and resolves, creates and filters them.
 * GetOrSelect returns a single set by id. It tries the repository cache as seen by the current
 * user first, and otherwise loads a collection for that id. Name lookups through the indexer,
 * ContainsName and TryGet all share one case-insensitive linear scan. Members arrive from loaded
 * rows through CreateMember, from Add, or from insert notifications through OnObjectAdded. Add and
 * OnObjectAdded are refused or skipped on read-only collections, such as the views made by the
 * nested factory.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingDataSets : DataCollectionBase<ModelingDataSet>
	{
		internal static ModelingDataSet GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id skips both the cache and the load, and null is returned.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelingDataSet obj;
				Contracts.DataContracts.UserDescriptor currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(currentUser, id, out obj, checkTypeConsistency))
				{
					return obj;
				}

				// On a cache miss, a new collection with no parent is created and initialized with
				// the id alone, and GetOnlyOne supplies the result.
				ModelingDataSets coll = repository.Factory.CreateModelingDataSets(null, true);
								
				if (coll != null)
				{
					coll.Init(id);
					return coll.GetOnlyOne();
				}
			}
			return null;
		}

		protected internal ModelingDataSets(DataObjectBase parent) : base(parent) { }

		public ModelingDataSet this[ string memberName ]
		{ 
			get 
			{
				ModelingDataSet retVal = Name(memberName);

				// When the lookup fails, the repository setting decides between throwing and
				// returning null.
				if (retVal == null && Repository.IndexerThrowsException)
				{
				    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				}

				return retVal;
			}
		}
		public bool ContainsName( string name )
		{
			return Name(name) != null;
		}
		public bool TryGet(string name, out ModelingDataSet item)
		{
			item = Name(name);
			return item != null;
		}
		public ModelingDataSet TryGet(string name)
		{
			return Name(name);
		}
		private ModelingDataSet Name(string membername)
		{
			if (membername == null) { return null; }
			foreach (ModelingDataSet val in this)
			{
				// Both sides are upper-cased, so "sales" finds a member named "Sales". The first
				// match in enumeration order wins, and members without a name are skipped.
				if (val != null && val.Name != null && val.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return val;
				}
			}
			return null;
		}

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelingDataSet.ObjectType; } }

		internal override ModelingDataSet CreateMember(System.Collections.ArrayList data, Contracts.DataContracts.DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			ModelingDataSet obj = Repository.Factory.CreateModelingDataSet(id);

			// Only an object the factory returns not yet valid is filled from the row; an already
			// valid one is returned with its current data.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}

			return obj;
		}

		public ModelingDataSet Add()
		{
			return Add(ObjectId.NewId());
		}

		public ModelingDataSet Add(ObjectId id)
		{
			ModelingDataSet retVal = null;

			if (!IsReadOnly)
			{
				ModelingDataSet obj = Repository.Factory.CreateModelingDataSet(id);

				// If the factory returns null or an already valid object, Add returns null and
				// nothing is added.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();
					// Links the new set to the object that owns this collection.
					obj.IDModelingModel = ParentObject.Id;
					AddMemberToCollection(obj, true);
					retVal = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}

			return retVal;
		}

		internal void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// CreateMember parses the id from its string form, but here the notification slot
				// is cast directly to ObjectId.
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

				ModelingDataSet obj = Repository.Factory.CreateModelingDataSet(id);

				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}

		public ModelingDataSets.ModelingDataSetsViewFactory ViewFactory
		{
			get { return new ModelingDataSets.ModelingDataSetsViewFactory(this); }
		}

		public sealed class ModelingDataSetsViewFactory : CollectionViewFactory<ModelingDataSets, ModelingDataSet>
		{
			internal ModelingDataSetsViewFactory(ModelingDataSets collection)
				: base(collection)
			{
			}

			public ModelingDataSets CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				ModelingDataSets retVal = Collection.Repository.Factory.CreateModelingDataSets(null, true);

				if (retVal != null)
				{
					retVal.Init(Collection);
					retVal.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Being read-only makes Add throw and makes OnObjectAdded ignore notifications
					// on the filtered view.
					retVal.IsReadOnly = true;
				}
				return retVal;
			}
		}
	}
}
