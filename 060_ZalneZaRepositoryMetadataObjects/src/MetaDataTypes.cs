using System;
using System.Collections;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
	using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Wraps a collection of MetaDataType.
	/// </summary>
	public class MetaDataTypes : DataCollectionBase<MetaDataType>
	{
		#region constructors

		/// <summary>
		/// Creates a new instance of MetaDataTypes.
		/// </summary>
		protected internal MetaDataTypes(DataObjectBase parent)
			:  base(parent)
		{
		}

		#endregion constructors

		#region MetaDataTypes specific collections

		/// <summary>
		/// Returns the object from the cache when it is visible to the current repository user.
		/// Otherwise it loads the object through a new collection. A null or empty id returns null
		/// without a lookup.
		/// </summary>
		internal static MetaDataType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				MetaDataType element;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out element, checkTypeConsistency))
					return element;

				// The factory may return null, in which case the method returns null.
				var collection = repository.Factory.CreateMetaDataTypes(null, true);
				if (collection != null)
				{
					// was not in the cache so select it from the database
					collection.Init(id);
					// The collection is initialised for this one id, so GetOnlyOne returns the
					// single match, if there is one.
					return collection.GetOnlyOne();
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a MetaDataType based on its Name.
		/// </summary>
		public MetaDataType this[string memberName]
		{
			// A name that is missing yields null unless the repository is set to make indexers
			// throw.
			get
			{
				var returnValue = Name(memberName);
				if (returnValue == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}
				return returnValue;
			}
		}

		/// <summary>
		/// Returns if a MetaDataType with the provided Name exists.
		/// </summary>
		/// <param name="name">The Name of the MetaDataType to be looked up.</param>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Returns if a MetaDataType with the provided Name exists.
		/// </summary>
		/// <param name="name">The Name of the MetaDataType to be looked up.</param>
		/// <param name="item">The item.</param>
		public bool TryGet(string name, out MetaDataType item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Returns  a MetaDataType with the provided Name exists.
		/// </summary>
		/// <param name="name">The Name of the MetaDataType to be looked up.</param>
		public MetaDataType TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Names are compared without regard to case by upper-casing both sides, so "Integer"
		/// matches "INTEGER". A null name, or a member whose Name is null, never matches. If two
		/// names differ only in case, the first one in iteration order wins.
		/// </summary>
		MetaDataType Name(string membername)
		{
			if (membername == null)
				return null;
			foreach (MetaDataType item in this)
			{
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				{
					var tempMetaType = item;
					return tempMetaType;
				}
			}
			return null;
		}
		/// <summary>
		/// The enum key is turned into its stored id and looked up through the id indexer. Unmapped
		/// enum values therefore pass a null id.
		/// </summary>
		public MetaDataType this[EMetaDataType enumKey]
		{
			get { return this[enumKey.Id()]; }
		}
		#endregion MetaDataTypes specific collections

		#region object internals

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.MetaDataType;
		}

		/// <summary>
		/// The object comes from the repository factory keyed by id. Its data is loaded only if it
		/// is not yet valid, so an object that is already loaded keeps its current state.
		/// </summary>
		internal override MetaDataType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var item = Repository.Factory.CreateMetaDataType(id);
			if (item != null && !item.IsValid)
				item.InitObjectData(data, loadingType);
			return item;
		}

		/// <summary>
		/// False means this collection does not use the standard refresh.
		/// </summary>
		internal override bool IsStandardRefresh
		{
			get { return false; }
		}

		public MetaDataType Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Returns null when the factory yields nothing or the object for this id is already valid.
		/// A read-only collection throws.
		/// </summary>
		public MetaDataType Add(ObjectId id)
		{
			MetaDataType item = null;
			if (!IsReadOnly)
			{
				var dataObject = Repository.Factory.CreateMetaDataType(id);
				if (dataObject != null && !dataObject.IsValid)
				{
					dataObject.InitNewObject();
					AddMemberToCollection(dataObject, true);
					item = dataObject;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			return item;
		}

		/// <summary>
		/// Inserted objects are added only to writable collections that are not waiting for a
		/// refresh, because a refresh would reload them anyway. Objects that are already valid are
		/// skipped to avoid adding them twice.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				//get the id of the inserted object
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var dataObject = Repository.Factory.CreateMetaDataType(id);
				if (dataObject != null && !dataObject.IsValid)
				{
					dataObject.InitObjectData(notification);
					AddMemberToCollection(dataObject, true);
				}
			}
		}
		#endregion object internals

		#region ViewFactory

		/// <summary>
		/// You can retrieve the ViewFactory from the ViewFactory property in the MetaDataTypes collection class.
		/// This factory allows you to create extended views onto the collection. In most cases you can select one of the
		/// many filtered collections that are available in the repository model browser or as part of the metamodel (metadata).
		/// However, if you need to create an extended filtered view on the collection then you can use the CreateFilteredView
		/// method to get access to that.
		/// </summary>
		public MetaDataTypesViewFactory ViewFactory
		{
			// Each access creates a new factory bound to this collection.
			get	{ return new MetaDataTypesViewFactory(this); }
		}

		/// <summary>
		/// The ViewFactory of MetaDataTypes.
		/// </summary>
		public sealed class MetaDataTypesViewFactory : CollectionViewFactory<MetaDataTypes, MetaDataType>
		{
			internal MetaDataTypesViewFactory(MetaDataTypes collection)
				: base(collection)
			{
			}

			/// <summary>
			/// Use this method to create views on the data that are available.
			/// </summary>
			/// <param name="filter">A filter that defines the filter that has to be applied to in the new view on the underlying repository
			/// collection.</param>
			/// <returns>Returns the new view object that has the specified filter applied.</returns>
			public MetaDataTypes CreateFilteredView(SelectionFilter filter)
			{
				// The filter is required. Its string form is added as a custom selection filter on
				// a new collection that starts from this one.
				ArgumentValidator.IsNotNull(nameof(filter), filter);
				var collection = Collection.Repository.Factory.CreateMetaDataTypes(null, true);
				if (collection != null)
				{
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					// here because filtered collections should be readonly
					collection.IsReadOnly = true;
				}
				// This may be null if the factory cannot create the collection.
				return collection;
			}
			#endregion ViewFactory
		}
	}
}
