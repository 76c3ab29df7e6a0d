/*
 * Collects reporting script languages and resolves them by id, by name or by enum key. GetOrSelect
 * checks the repository cache first and otherwise loads a one-id collection from the factory. The
 * name lookups (the string indexer, ContainsName and both TryGet forms) all share one
 * case-insensitive linear scan. Add creates and initializes new members, OnObjectAdded takes in
 * members reported through notifications, and the view factory builds filtered read-only copies.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp.Aspects;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ReportingScriptLanguages

	public class ReportingScriptLanguages : DataCollectionBase<ReportingScriptLanguage>
	{
		#region Getters

		/// <summary>
		/// Returns null for a null or empty id. Otherwise it returns a cached object visible to the
		/// repository user, or else builds a collection from the factory, initializes it with the
		/// id and returns its single member. It also returns null when the factory returns no
		/// collection.
		/// </summary>
		internal static ReportingScriptLanguage GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				ReportingScriptLanguage obj;
				if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out obj, checkTypeConsistency))
				{
					return obj;
				}

				var col = repository.Factory.CreateReportingScriptLanguages(null, true);
				if (col != null)
				{
					col.Init(id);
					return col.GetOnlyOne();
				}
			}

			return null;
		}

		#endregion 

		#region Constructors

		protected internal ReportingScriptLanguages(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

			#region Access by name

		public ReportingScriptLanguage this[string memberName]
		{
			get
			{
				var item = Name(memberName);
				// A missing name throws only when the repository has IndexerThrowsException set;
				// otherwise the indexer returns null.
				if (item == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}

				return item;
			}
		}

		

		
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		public bool TryGet(string name, out ReportingScriptLanguage item)
		{
			item = Name(name);
			return (item != null);
		}

		public ReportingScriptLanguage TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// A null name returns null. Both names are upper-cased before comparing, so "abc" matches
		/// a member named "ABC". The first match in enumeration order wins, and members with a null
		/// Name are skipped.
		/// </summary>
		private ReportingScriptLanguage Name(string membername)
		{
			if (membername == null) return null;

			foreach (var obj in this)
			{
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			
				return null;
		}
		#endregion

		#region Indexers

		

		public ReportingScriptLanguage this[EReportingScriptLanguage enumKey]
		{
			get
			{
				// Maps the enum to its ObjectId and looks it up through the id-keyed base indexer,
				// so the key is the id, not the name.
				return ((FilteredCollection<ObjectId, ReportingScriptLanguage>)this)[ExtenderEReportingScriptLanguage.Id(enumKey)];
			}
		}
		#endregion

		#region Object Members

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingScriptLanguage;
		}

		internal override ReportingScriptLanguage CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// Builds the id from the string form of the Id column. Data is applied only when the
			// factory's object is not yet valid, so an object that is already valid keeps its
			// current data.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

			var obj = Repository.Factory.CreateReportingScriptLanguage(id);
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}

			return obj;
		}

		internal override bool IsStandardRefresh
		{
			get { return false; }
		}

		public ReportingScriptLanguage Add()
		{
			// Calls Add(ObjectId) with a freshly generated id.
			return Add(ObjectId.NewId());
		}

		public ReportingScriptLanguage Add(ObjectId id)
		{
			ReportingScriptLanguage obj = null;

			// A read-only collection throws. Otherwise null comes back when the factory returns
			// null or an object that is already valid, and nothing is added in those cases.
			if (!IsReadOnly)
			{
				var newObj = Repository.Factory.CreateReportingScriptLanguage(id);

				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();
					AddMemberToCollection(newObj, true);

					obj = newObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return obj;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored while the collection is read-only or a refresh is pending.
			// Otherwise, only an object that is not yet valid gets the notification data and is
			// added.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				var obj = Repository.Factory.CreateReportingScriptLanguage(id);
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}
		#endregion

		public ReportingScriptLanguagesViewFactory ViewFactory
		{
			get { return new ReportingScriptLanguagesViewFactory(this); }
		}
		#region Nested Class - Factory

		public sealed class ReportingScriptLanguagesViewFactory : CollectionViewFactory<ReportingScriptLanguages, ReportingScriptLanguage>
		{
			internal ReportingScriptLanguagesViewFactory(ReportingScriptLanguages collection)
				: base(collection)
			{
			}

            /// <summary>
            /// The filter must not be null. The new view is initialized from this collection,
            /// receives the filter's string form as a custom filter and is made read-only, so
            /// calling Add on it throws. Returns null if the factory returns no collection.
            /// </summary>
            public ReportingScriptLanguages CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateReportingScriptLanguages(null, true);
				
				if (view != null)
				{
                    view.Init((DataCollectionBase<ReportingScriptLanguage>)Collection);

					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				
				return view;
			}
		}
		#endregion
		
	}

	#endregion
}
