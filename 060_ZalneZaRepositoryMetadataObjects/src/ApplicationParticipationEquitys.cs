namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;
	using PostSharp.Aspects;
	using System;
	using System.Collections;
	using System.Linq.Expressions;
	using ZalneZa.Repository.Resources;
	using Svg;
	using System.Windows.Forms;
	using System.Linq;
	using System.ComponentModel.DataAnnotations;
	using System.IO.Compression;

	/// <summary>
	/// A collection class managing zero to many instances of the <see cref="ApplicationParticipationEquity"/> object meta type. </summary>
	public partial class ApplicationParticipationEquitys : DataCollectionBase<ApplicationParticipationEquity>
	{
		/// <summary>
		/// Returns the member for the id, or null when the id is null or empty or nothing can be
		/// selected. The cache is checked first for the current repository user, and a one-off
		/// collection is used to select it only on a cache miss.
		/// </summary>
		internal new static ApplicationParticipationEquity GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationParticipationEquity member;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// Only objects visible to this user are returned from the cache. With
				// checkTypeConsistency set, the cached object is also checked against the
				// requested type.
				if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
				{
					return member;
				}
				// A collection with no parent is built just to select this id. When the factory
				// returns null the lookup yields null instead of throwing.
				ApplicationParticipationEquitys collection = repository.Factory.CreateApplicationParticipationEquitys(null, true);
				if (collection != null)
				{
					collection.Init(id);
					// GetOnlyOne leaves it to the collection to deal with an id that matches
					// nothing.
					return collection.GetOnlyOne();
				}
			}
			return null;
		}

		#region Constructors

		protected internal ApplicationParticipationEquitys(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		/// <inheritdoc/>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationParticipationEquity;
		}

		/// <inheritdoc/>
		internal override ApplicationParticipationEquity CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is read by its descriptor index and parsed from its string form, so
			// the row must carry a non-null id.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var member = this.Repository.Factory.CreateApplicationParticipationEquity(id);
			// An object that is already valid was handed back by the factory with its data loaded,
			// so that data is kept and not overwritten by this row.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		#region Add
		/// <summary>
		/// Adds (creates) a new <see cref="ApplicationParticipationEquity"/> instance. </summary>
		/// <returns>The member which was added to the collection. </returns>
		public ApplicationParticipationEquity Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds (creates) a new <see cref="ApplicationParticipationEquity"/> instance with provided id. </summary>
		/// <param name="id">The new object's unique identifier</param>
		/// <returns>The member which was added to the collection. </returns>
		public ApplicationParticipationEquity Add(ObjectId id)
		{
			// Stays null when the factory returns nothing or an object that is already valid.
			// Callers must allow for a null result even when the call does not throw.
			ApplicationParticipationEquity member = null;
			if (!IsReadOnly)
			{
				var newMember = this.Repository.Factory.CreateApplicationParticipationEquity(id);
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitNewObject();
					// Binds the new record to this collection's parent before it is added. Setting
					// IDPartChange also triggers the parent-change handling in the setter.
					newMember.IDPartChange = this.ParentObject.Id;
					AddMemberToCollection(newMember, true);
					member = newMember;
				}
			}
			else
			{
				// Read-only collections, such as filtered views, reject adds with an exception and
				// do not ignore them.
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
			return member;
		}
		#endregion

		/// <inheritdoc/>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Inserts notified by others are ignored on read-only views and while a refresh is
			// pending, since a refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var member = this.Repository.Factory.CreateApplicationParticipationEquity(id);
				// A member that is already valid is already known, so a duplicate notification
				// does not add it twice.
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

		#region Factories

		/// <summary>
		/// Gets a factory creating views of the collection. </summary>
		public ApplicationParticipationEquitysViewFactory ViewFactory
		{
			get
			{
				// A new factory is created on every access. It holds only a reference to this
				// collection.
				return new ApplicationParticipationEquitysViewFactory(this);
			}
		}

		/// <summary>
		/// Generic collection view factory. </summary>
		public sealed class ApplicationParticipationEquitysViewFactory :
			CollectionViewFactory<ApplicationParticipationEquitys, ApplicationParticipationEquity>
		{
			/// <summary>
			/// Constructor. </summary>
			/// <param name="collection">Collection of participation equities.</param>
			internal ApplicationParticipationEquitysViewFactory(ApplicationParticipationEquitys collection)
				: base(collection)
			{
			}

			#region Filtered View
			/// <summary>
			///  Creates a read-only filtered view of ApplicationParticipationEquitys. </summary>
			/// <param name="filter">A filter definition object. </param>
			/// <returns>A read-only view of ApplicationParticipationEquitys. </returns>
			public ApplicationParticipationEquitys CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected up front, before any view is created.
				ArgumentValidator.IsNotNull("filter", filter);

				var view = Collection.Repository.Factory.CreateApplicationParticipationEquitys(null, true);
				if (view != null)
				{
					// The view is initialised from this collection, and then only the filter text
					// is added to its selection settings.
					view.Init(this.Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Views are made read-only, so Add and AddMany on them throw.
					view.IsReadOnly = true;
				}
				return view;
			}
			#endregion
		}
		#endregion

		#region Bulk
		/// <summary>
		/// Creates a bulk collection factory. </summary>
		/// <returns>The <see cref="ApplicationParticipationEquityBulk"/> object. </returns>
		public ApplicationParticipationEquityBulk CreateBulk()
		{
			// The parent id is supplied as a delegate, so it is read when the bulk needs it rather
			// than when the bulk is created.
			return new ApplicationParticipationEquityBulk(1, () => { return this.ParentObject.Id;});
		}		

		/// <summary>
		/// Adds a bulk of <see cref="ApplicationParticipationEquity"/> to a repository. </summary>
		/// <param name="bulk">An <see cref="ApplicationParticipationEquityBulk"/> object. </param>
		public void AddMany(ApplicationParticipationEquityBulk bulk)
		{
			if (!IsReadOnly)
			{
				var queue = this.Repository.BulkFactory.FromBulkCollection(bulk);
				var bulkValues = queue.Execute(GetObjectType());
				// Only records whose values pass BelongsToCollection become members. Records that
				// the bulk wrote for other parents are left out of this collection.
				CreateMembers(bulkValues.Where(BelongsToCollection), DataLoadingType.Deferred);
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
		}
		#endregion

		#region Bulk Load

		/// <summary>
		/// Creates a bulk general load. </summary>
		/// <param name="loadingType">Type of data loading i.e. Defered or OnDemand. </param>
		/// <param name="returnType">Defines the scope of returned results i.e. full or key values only. </param>
		/// <returns><see cref="IBulkGeneralLoad{ApplicationParticipationEquitys}"/> used to load the data.</returns>
		public IBulkGeneralLoad<ApplicationParticipationEquitys> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Deferred, DataReturnType returnType = DataReturnType.FullQuery)
		{
			// Uses this collection's selection settings. The result is loaded into this
			// collection.
			return new ApplicationParticipationEquitysBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

        /// <summary>
        /// Creates a bulk collection load. </summary>
        /// <param name="loadingType">Type of data loading i.e. Defered or OnDemand. </param>
        /// <param name="returnType">Defines the scope of returned results i.e. full or key values only. </param>
        /// <returns><see cref="IBulkCollectionLoad"/> used to load the data.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Deferred, DataReturnType returnType = DataReturnType.FullQuery)
		{
			return new ApplicationParticipationEquitysBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Load fills the owning collection in place. LoadToCollection fills a new collection with
		/// no parent and leaves the owner as it was.
		/// </summary>
		private sealed class ApplicationParticipationEquitysBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationParticipationEquitys>
		{
			private readonly ApplicationParticipationEquitys _collection;

			internal ApplicationParticipationEquitysBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationParticipationEquitys collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationParticipationEquity, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				base.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationParticipationEquity.PropertiesOwner, false);
			}

			public ApplicationParticipationEquitys LoadToCollection()
			{
				ApplicationParticipationEquitys collection = this.Repository.Factory.CreateApplicationParticipationEquitys(null, true);
				// The final argument is true here but false in Load, so the two paths load
				// differently.
				base.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationParticipationEquity.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
	}
}
