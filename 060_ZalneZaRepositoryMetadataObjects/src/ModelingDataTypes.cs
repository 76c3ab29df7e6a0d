/*
 * Holds ModelingDataType members and resolves, creates and filters them. GetOrSelect answers from
 * the current user's visible cache, or else loads a collection for the id and takes its single
 * member. Members can be found by name through a case-insensitive scan, or by an EModelingDataType
 * key that is converted and passed to another indexer. The collection opts out of the standard
 * refresh, and its Add creates types without linking them to a parent. Read-only views from the
 * nested factory reject Add and ignore insert notifications.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingDataTypes : DataCollectionBase<ModelingDataType>
	{
		internal static ModelingDataType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// Null or empty ids return null without touching the cache.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelingDataType obj;
				Contracts.DataContracts.UserDescriptor currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(currentUser, id, out obj, checkTypeConsistency))
				{
					return obj;
				}

				// On a cache miss, a parentless collection is initialized with the id and
				// GetOnlyOne returns its member.
				ModelingDataTypes coll = repository.Factory.CreateModelingDataTypes(null, true);
				if (coll != null)
				{
					coll.Init(id);
					return coll.GetOnlyOne();
				}
			}
			return null;
		}

		public ModelingDataTypes.ModelingDataTypesViewFactory ViewFactory
		{
			get { return new ModelingDataTypes.ModelingDataTypesViewFactory(this); }
		}

		public sealed class ModelingDataTypesViewFactory : CollectionViewFactory<ModelingDataTypes, ModelingDataType>
		{
			internal ModelingDataTypesViewFactory(ModelingDataTypes collection)
				: base(collection)
			{
			}

			public ModelingDataTypes CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				ModelingDataTypes retVal = Collection.Repository.Factory.CreateModelingDataTypes(null, true);

				if (retVal != null)
				{
					retVal.Init(Collection);
					// The view is initialized from this collection and stores the filter in its
					// string form before being made read-only.
					retVal.SelectionSettings.CustomFilters.Add(filter.ToString());
					retVal.IsReadOnly = true;
				}
				return retVal;
			}
		}

		protected internal ModelingDataTypes(DataObjectBase parent) : base(parent) { }
		public ModelingDataType this[ string memberName ]
		{ 
			get 
			{
				ModelingDataType retVal = Name(memberName);

				// A missing name throws only when the repository is set to do so; otherwise null
				// is returned.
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
		public bool TryGet(string name, out ModelingDataType item)
		{
			item = Name(name);
			return item != null;
		}
		public ModelingDataType TryGet(string name)
		{
			return Name(name);
		}
		private ModelingDataType Name(string membername)
		{
			if (membername == null) { return null; }
			foreach (ModelingDataType val in this)
			{
				// Both names are upper-cased, so "integer" matches "Integer". The first match
				// wins, and unnamed members are skipped.
				if (val != null && val.Name != null && val.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return val;
				}
			}
			return null;
		}

		public ModelingDataType this[EModelingDataType enumKey]
		{
			// The key is converted by ExtenderEModelingDataType.Id and looked up by whichever
			// indexer fits the result's type, so failure handling follows that indexer.
			get { return this[ExtenderEModelingDataType.Id(enumKey)]; }
		}

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelingDataType.ObjectType; } }

		internal override ModelingDataType CreateMember(System.Collections.ArrayList data, Contracts.DataContracts.DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ModelingDataType.IdProperty.Index].ToString());
			ModelingDataType obj = (ModelingDataType)Repository.Factory.CreateModelingDataType(id);

			// An object the factory returns already valid keeps its data; only a fresh one is
			// filled from the row.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}

			return obj;
		}

		internal override bool IsStandardRefresh
		{
			get
			{
				return false;
			}
		}

		public ModelingDataType Add()
		{
			return Add(ObjectId.NewId());
		}

		public ModelingDataType Add(ObjectId id)
		{
			ModelingDataType retVal = null;

			if (!IsReadOnly)
			{
				ModelingDataType obj = (ModelingDataType)Repository.Factory.CreateModelingDataType(id);

				// If the factory gives null or an already valid object for the id, nothing is
				// added and null is returned.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();
					// No parent id is set here, which matches the standalone parent check in
					// ModelingDataType.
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
				// The id in the notification data is cast directly, not parsed from a string as in
				// CreateMember.
				ObjectId id = (ObjectId)notification.Data[ModelingDataType.IdProperty.Index];

				ModelingDataType obj = (ModelingDataType)Repository.Factory.CreateModelingDataType(id);

				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}
	}
}
