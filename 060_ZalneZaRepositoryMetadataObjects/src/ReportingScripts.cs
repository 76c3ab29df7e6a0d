using System;
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;
using ZalneZa.Common.Annotations;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides access to the collection of objects of type <see cref="ReportingScript"/>.
	/// </summary>
	[ContractPublication]
	public class ReportingScripts : DataCollectionBase<ReportingScript>
	{
		/// <summary>
		/// Returns null for a null or empty id. A cached object is returned only when it is visible
		/// to the repository user of this registration; otherwise a one-item collection is
		/// initialized with the id and its single member is returned.
		/// </summary>
		internal static ReportingScript GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ReportingScript result;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
					return result;

				// The factory may return null, in which case the method falls through and returns
				// null.
				ReportingScripts data = repository.Factory.CreateReportingScripts(null, true);

				if (data != null)
				{
					data.Init(id);
					return data.GetOnlyOne();
				}
			}

			return null;
		}

		/// <summary>
		/// Initializes this collection view with a parent object specified.
		/// </summary>
		/// <param name="parent">The data object that contains this collection of objects.</param>
		protected internal ReportingScripts(DataObjectBase parent) : base(parent) { }

		/// <summary>
		/// Gets the section script to change data in collection.
		/// </summary>
		/// <param name="memberName">The name of script.</param>
		/// <returns>The <see cref="ReportingScript"/> object.</returns>
		public ReportingScript this[string memberName]
		{
			get
			{
				ReportingScript value = Name(memberName);
				// A missing name yields null unless the repository is configured to throw from
				// indexers.
				if (value == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

				return value;
			}
		}

		/// <summary>
		/// Checks if the script default is in the loaded collection.
		/// This method doesn't check children collections.
		/// </summary>
		/// <param name="name">The name of script.</param>
		/// <returns>The indication that the current collection instance contains a script with specific name.</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to get script.
		/// </summary>
		/// <param name="name">The name of script.</param>
		/// <param name="item">The script found in collection.</param>
		/// <returns>Returns the indication that the script was found.</returns>
		public bool TryGet(string name, out ReportingScript item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Tries to get <see cref="ReportingScript"/> object.
		/// </summary>
		/// <param name="name">The name of <see cref="ReportingScript"/>. </param>
		/// <returns>The script found in collection.</returns>
		public ReportingScript TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Case-insensitive linear search over the loaded items only; the first match wins, so
		/// duplicate names differing only in case return whichever is enumerated first. Items with
		/// a null name are skipped, and a null argument returns null.
		/// </summary>
		private ReportingScript Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ReportingScript item in this)
			{
				if ((item != null) &&
					(item.Name != null) &&
					(item.Name.ToUpper().Equals(membername.ToUpper())))
					return item;
			}

			return null;
		}

		/// <summary>
		/// Gets metadata descriptor for an object type of the items contained by the current collection.
		/// </summary>
		/// <returns>The <see cref="ObjectDescriptor"/> object.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingScript;
		}

		/// <summary>
		/// Creates new item for this collection.
		/// </summary>
		/// <param name="data">Raw data returned from database.</param>
		/// <param name="loadingType">The type of data loading.</param>
		/// <returns>The <see cref="ReportingScript"/> object.</returns>
		internal override ReportingScript CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the raw Id column, so any value whose
			// ToString yields a valid id is accepted.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ReportingScript item = Repository.Factory.CreateReportingScript(id);

			// An already valid instance returned by the factory is kept as it is and not
			// overwritten with the raw data.
			if (item != null && !item.IsValid)
				item.InitObjectData(data, loadingType);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="ReportingScript"/> and adds it to the current collection.
		/// </summary>
		/// <returns>The data object representing the newly created object and added to the collection.</returns>
		public ReportingScript Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new <see cref="ReportingScript"/> and adds it to the current collection.
		/// </summary>
		/// <param name="id">The unique identifier of the object to be added.</param>
		/// <returns>The data object representing the newly created object and added to the collection.</returns>
		public ReportingScript Add(ObjectId id)
		{
			// Stays null when the factory returns nothing or an already valid object, so callers
			// must handle a null result even though the collection is writable.
			ReportingScript item = null;

			if (IsReadOnly == false)
			{
				ReportingScript newItem = Repository.Factory.CreateReportingScript(id);

				if (newItem != null && !newItem.IsValid)
				{
					newItem.InitNewObject();
					// Links the new script to the object that owns this collection; a collection
					// without a parent object would fail here.
					newItem.IDReporting = ParentObject.Id;
					AddMemberToCollection(newItem, true);
					item = newItem;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return item;
		}

		/// <summary>
		/// Called when a new object instance has been created and added to the collection.
		/// </summary>
		/// <param name="notification">The notification object containing the event arguments data.</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored for read-only views and while a refresh is pending, since
			// the refresh reloads the data anyway.
			if (IsReadOnly == false && !IsRefreshRequested)
			{
				// Here the id is cast directly from the notification data, unlike CreateMember,
				// which parses its string form.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ReportingScript newItem = Repository.Factory.CreateReportingScript(id);

				if (newItem != null && !newItem.IsValid)
				{
					newItem.InitObjectData(notification);
					AddMemberToCollection(newItem, true);
				}
			}
		}

		/// <summary>
		/// Creates new <see cref="ReportingScriptsViewFactory"/> object for this collection.
		/// </summary>
		public ReportingScriptsViewFactory ViewFactory
		{
			// Each access creates a new factory bound to this collection.
			get { return new ReportingScriptsViewFactory(this); }
		}

		/// <summary>
		/// Creates new object that can be used as input to <see cref="AddMany"/> method.
		/// </summary>
		/// <returns>The <see cref="ReportingScriptBulk"/> object.</returns>
		public ReportingScriptBulk CreateBulk()
		{
			// The lambda reads the parent id when the bulk is executed, not when it is created.
			return new ReportingScriptBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Creates <see cref="ReportingScripts"/> and adds them to the current collection. 
		/// This operation cannot be used in global region.
		/// </summary>
		/// <param name="bulk">The bulk creation instance providing the supporting data used during creation.</param>
		public void AddMany([NotNull] ReportingScriptBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk g = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> data = g.Execute(GetObjectType());
				// Only rows that belong to this collection become members; other created rows are
				// not added here.
				CreateMembers(data.Where(BelongsToCollection));
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
		/// Creates a bulk load factory object that may be used to load data into a collection or to return data directly without loading them into a standard collection.
		/// Allows to execute multiple queries in one operation.
		/// </summary>
		/// <param name="loadingType">Type of data loading. Allows to decide what data should be loaded in the operation.</param>
		/// <param name="returnType">Type representing where returned data should be kept. Influences the type of the returned object.</param>
		/// <returns>The bulk general load object.</returns>
		public IBulkGeneralLoad<ReportingScripts> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Inherit, DataReturnType returnType = DataReturnType.CreateReadOnlyView)
		{
			return new ReportingScriptsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates a bulk load factory object that allows to fetch data into a <see cref="ReportingScriptBulkLoadCollection"/> collection of <see cref="ReportingScriptBulkLoadData"/>.
		/// Allows to execute multiple queries in one operation.
		/// </summary>
		/// <param name="loadingType">Type of data loading. Allows to decide what data should be loaded in the operation.</param>
		/// <param name="returnType">Type representing where returned data should be kept. Influences the type of the returned object.</param>
		/// <returns>The objects representing the bulk-load operation for collections.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Inherit, DataReturnType returnType = DataReturnType.CreateReadOnlyView)
		{
			return new ReportingScriptsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}


		/// <summary>
		/// A view factory for <see cref="ReportingScript"/> collection objects.
		/// </summary>
		[MethodReturningNewCollection]
		public sealed class ReportingScriptsViewFactory : CollectionViewFactory<ReportingScripts, ReportingScript>
		{
			internal ReportingScriptsViewFactory(ReportingScripts collection) : base(collection) { }

			/// <summary>
			/// Creates a new <see cref="ReportingScripts"/> collection view based on the data from this collection with the specified filter applied.
			/// </summary>
			/// <param name="filter">The object containing the filter rules to be applied.</param>
			/// <returns>The <see cref="ReportingScripts"/> object.</returns>
			[MethodReturningNewCollection]
			public ReportingScripts CreateFilteredView(SelectionFilter filter)
			{
				// Throws for a null filter before any view is created.
				ArgumentValidator.IsNotNull("filter", filter);

				ReportingScripts view = Collection.Repository.Factory.CreateReportingScripts(null, true);

				if (view != null)
				{
					// The view takes its source from this collection, adds the filter text as a
					// custom filter, and is marked read-only, so Add and AddMany on it throw.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}

		private sealed class ReportingScriptsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingScripts>, IBulkGeneralLoad
		{
			private readonly ReportingScripts _collection;

			internal ReportingScriptsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingScripts collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingScript, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Loads into this collection; the final false, unlike LoadToCollection, marks that
				// the data does not go to a new collection.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingScript.PropertiesOwner, false);
			}

			public ReportingScripts LoadToCollection()
			{
				// Fills a separate new collection, leaving the current one untouched.
				ReportingScripts data = Repository.Factory.CreateReportingScripts(null, true);
				LoadBulkData(data.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingScript.PropertiesOwner, true);
				return data;
			}
		}
	}
}
