/*
 * Collection of action objects under one parent object, built on DataCollectionBase. Name lookups
 * scan the loaded members case-insensitively. GetOrSelect resolves a single action by id, trying
 * the repository cache first and otherwise selecting through a new parent-less collection. Members
 * arrive through Add, insert notifications, AddMany and rows passed to CreateMember, and Add sets
 * a new member's IDVisualFrameworkSubSystem to the parent's Id. The view factory makes read-only
 * filtered copies, and the bulk-load factory loads rows either into this collection or into a new
 * one.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// VisualFrameworkActions contains the DefaultViews and the DataCollection

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkActions : DataCollectionBase<VisualFrameworkAction>
	{
		/// <summary>
		/// A null or empty id returns null without any lookup. Cache visibility is judged for the
		/// repository user of this registration; on a miss a parent-less collection is initialized
		/// on the id and its single member returned. checkTypeConsistency only reaches the cache
		/// call.
		/// </summary>
		internal static VisualFrameworkAction GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkAction item;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) return item;

				VisualFrameworkActions collection = repository.Factory.CreateVisualFrameworkActions(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}

		protected internal VisualFrameworkActions(DataObjectBase parent)
			: base(parent)
        {

        }

		/// <summary>
		/// Returns the named item of the collection.
		/// </summary>
		public VisualFrameworkAction this[string memberName]
		{
			get
			{
				VisualFrameworkAction action = Name(memberName);
				// With no match the indexer returns null, unless the repository is set to throw,
				// in which case MemberDoesNotExistOrIsNotAccessibleException is raised.
				if (action == null && Repository.IndexerThrowsException) throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				return action;
			}
		}

		/// <summary>
		/// ContainsName and both TryGet overloads rescan the collection through Name on each call.
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null ? true : false;
		}

		public bool TryGet(string name, out VisualFrameworkAction item)
		{
			item = Name(name);
			return item != null ? true : false;
		}

		public VisualFrameworkAction TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Linear scan comparing upper-cased names, so the argument save finds an item named Save.
		/// A null argument returns null at once, items with a null Name never match, and with
		/// repeated names the first one found wins.
		/// </summary>
		private VisualFrameworkAction Name(string membername)
		{
			if (membername == null) return null;
			foreach (VisualFrameworkAction item in this)
            {
				if (item == null) continue; /*do not throw exception, this was the original behaviour*/
				if (item.Name != null
					&& item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			}
			return null;
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkAction;
		}

		internal override VisualFrameworkAction CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is parsed from the row's Id column text. If the factory's instance is already
			// valid, the row is not applied and that instance is returned unchanged.
			ObjectId Id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkAction Member = Repository.Factory.CreateVisualFrameworkAction(Id);
			if (Member != null && !Member.IsValid) Member.InitObjectData(data, loadingType);
			return Member;
		}

		public VisualFrameworkAction Add()
		{
			// A fresh id is generated for each call.
			return Add(ObjectId.NewId());
		}

		public VisualFrameworkAction Add(ObjectId id)
		{
			VisualFrameworkAction member = null;
			// Read-only collections throw instead of adding. The new member is initialized, given
			// this collection's ParentObject.Id as its subsystem id, which also fires its
			// parent-change hook, and then added; null comes back when the factory yields null or
			// an already valid instance.
			if (IsReadOnly == false)
			{
				VisualFrameworkAction Member = Repository.Factory.CreateVisualFrameworkAction(id);
				if (Member != null && !Member.IsValid)
				{
					Member.InitNewObject();
					Member.IDVisualFrameworkSubSystem = ParentObject.Id;
					AddMemberToCollection(Member, true);
	                member = Member;
				}
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return member;

		}
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored on read-only collections and while a refresh is requested.
			// Only an instance that is not yet valid is filled from the notification and added; an
			// already valid one is left untouched.
			if (IsReadOnly || IsRefreshRequested) return;
			ObjectId Id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
			VisualFrameworkAction Member = Repository.Factory.CreateVisualFrameworkAction(Id);
			if (Member != null && !Member.IsValid) 
			{
				Member.InitObjectData(notification);
				AddMemberToCollection(Member, true);
			}			
		}

        #region "DefaultViews"

        public sealed class VisualFrameworkActionsViewFactory : CollectionViewFactory<VisualFrameworkActions, VisualFrameworkAction>
        {
            internal VisualFrameworkActionsViewFactory(VisualFrameworkActions collection) : base(collection) { }

            /// <summary>
            /// Creates a view collection from the current collection filtering with the parameter filter.
            /// </summary>
            /// <param name="filter">Filter to apply.</param>
            /// <returns></returns>
            public VisualFrameworkActions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws. The view is a parent-less collection initialized from the
                // source, gets the filter's string form added to its custom filters, and is then
                // marked read-only, so Add and AddMany on it throw.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                VisualFrameworkActions viewCollection = Collection.Repository.Factory.CreateVisualFrameworkActions(null, true);
                if (viewCollection != null)
                {
                    viewCollection.Init(Collection);
                    viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    viewCollection.IsReadOnly = true;
                }
                return viewCollection;
            }
        }
        public VisualFrameworkActionsViewFactory ViewFactory
        {
            // A new factory object is made on every read.
            get { return new VisualFrameworkActionsViewFactory(this); }
        }
        #endregion

        #region "BulkFactories"

        public VisualFrameworkActionBulk CreateBulk()
		{
			// The delegate reads ParentObject.Id each time it is invoked, not when the bulk is
			// created.
			return new VisualFrameworkActionBulk(1, () => { return ParentObject.Id; });
		}

		public void AddMany(VisualFrameworkActionBulk bulk)
		{
			if (IsReadOnly == false)
			{
				// The bulk is converted and run for the action descriptor, and only rows that pass
				// BelongsToCollection become members.
				GeneralBulk execBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> bulkData = execBulk.Execute(GetObjectType());
				CreateMembers(bulkData.Where(BelongsToCollection));
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
		/// Creates a bulk operation in order to create runtime objects from database for the current collection.
		/// </summary>
		/// <param name="loadingType">Specifies how the objects will be created and initialized from database.</param>
		/// <param name="returnType">Specifies what will be returned on execution.</param>
		public IBulkGeneralLoad<VisualFrameworkActions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LoadAndInit, DataReturnType returnType = DataReturnType.PopulateCollection)
		{
			// This and the next factory differ only in BulkLoadType: General here, ForLoading
			// below.
			return new VisualFrameworkActionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		/// <summary>
		/// Creates a bulk operation in order to be loaded from database for the current collection.
		/// </summary>
		/// <param name="loadingType">Specifies how the objects will be created and initialized from database.</param> 
		/// <param name="returnType">Specifies what will be returned on execution.</param> 		
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LoadAndInit, DataReturnType returnType = DataReturnType.PopulateCollection)
		{
			return new VisualFrameworkActionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Bulk operation in order to be loaded from database for the current collection.
		/// </summary>
		private sealed class VisualFrameworkActionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkActions>
		{
			private readonly VisualFrameworkActions _collection;

			internal VisualFrameworkActionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkActions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.VisualFrameworkAction, collection.SelectionSettings,loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills this collection through its bulk-loading access, while
				// LoadToCollection fills a new parent-less collection and returns it; the two
				// calls also differ in the final flag.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.VisualFrameworkAction.PropertiesOwner, false);
			}

			public VisualFrameworkActions LoadToCollection()
			{
				VisualFrameworkActions VisualFrameworkActionCollection = Repository.Factory.CreateVisualFrameworkActions(null, true);
				LoadBulkData(VisualFrameworkActionCollection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.VisualFrameworkAction.PropertiesOwner, true);
				return VisualFrameworkActionCollection;
			}
		}
		#endregion  
	}

}
