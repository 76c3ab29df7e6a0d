/*
 * Holds a collection of global data sources and offers lookup, creation and bulk operations on it.
 * Members come in three ways: CreateMember turns a loaded data row into an object, Add creates a
 * new one, and OnObjectAdded builds one from an insert notification. In each case
 * Repository.Factory supplies the instance, and it is initialized only while its IsValid is false.
 * Name lookups scan the members without regard to case. Views from ViewFactory are separate
 * read-only collections with an extra filter, and the nested bulk load factory fills either this
 * collection or a new one.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;

	[Serializable]
	public class GlobalDataSources : DataCollectionBase<GlobalDataSource>
	{
	    #region Static Member

		/// <summary>
		/// Returns null for a null or empty id. Otherwise it checks the repository cache for the
		/// current repository user first. Only on a miss does it create a collection, initialize it
		/// with this one id and return its only member. A factory that returns null also yields
		/// null.
		/// </summary>
		internal static GlobalDataSource GetOrSelect ( Repository repository, ObjectId id, bool checkTypeConsistency = true )
		{
			if ( !ObjectId.IsNullOrEmpty ( id ) )
			{
				GlobalDataSource cachedMember;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser ( repository.Registration.Id );
				if ( repository.Cache.GetObjectIfVisible ( user, id, out cachedMember, checkTypeConsistency ) )
				{
					return cachedMember;
				}

				var collection = repository.Factory.CreateGlobalDataSources(null, true);
				if ( collection != null )
				{
					collection.Init ( id );
					return collection.GetOnlyOne ();
				}
			}
			return null;
		}

	    #endregion
		// Constructors

		#region Constructors

		protected internal GlobalDataSources( DataObjectBase parent ) : base ( parent )
		{}

		#endregion


		// Collection indexers

		#region CollectionAccess
		public GlobalDataSource this [ string memberName ] // Name
		{
			get
			{
				GlobalDataSource member = Name ( memberName );
				// When Repository.IndexerThrowsException is off, a missing name returns null
				// instead of throwing.
				if ( member == null && Repository.IndexerThrowsException )
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException ( GetType (), GetObjectType (), memberName );
				}
				return member;
			}
		}
		
		#endregion


		// Collection accessors


		#region CollectionAccess

		#region Name

		public Boolean ContainsName ( String name )
		{
			return Name ( name ) != null;
		}

		public Boolean TryGet (String name, out GlobalDataSource item)
		{
			item = Name ( name );
			return item != null;
		}

		public GlobalDataSource TryGet (String name)
		{
			return Name ( name );
		}

		/// <summary>
		/// Scans the members in order, comparing upper-cased names, so "Sales" matches a member
		/// named "SALES". The first match wins, members with a null Name are skipped, and a null
		/// argument returns null without scanning.
		/// </summary>
		private GlobalDataSource Name (string membername)
		{
			if (membername == null)
			{
				return null;
			}

			foreach (GlobalDataSource member in this)
			{
				if (member != null && member.Name != null && member.Name.ToUpper ().Equals ( membername.ToUpper () ) )
				{
					return member;
				}
			}
			return null;
		}

		#endregion

		#endregion


		// Object methods


		#region PerformExtensionActions

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.GlobalDataSource;
		}

		#endregion

		#region CreateNewMember
		
		internal override GlobalDataSource CreateMember ( ArrayList data, DataLoadingType loadingType )
		{
			// The id is rebuilt from the string form of the id column, whatever object that column
			// holds.
			var id = new ObjectId ( data[ObjectProperties.IdProperty.Index].ToString () );
			GlobalDataSource member = Repository.Factory.CreateGlobalDataSource( id );
			// If the factory returns an object whose IsValid is already true, its data is left
			// alone and this row is not applied.
			if ( member != null && !member.IsValid )
			{
				member.InitObjectData ( data, loadingType );
			}
			return member;
		}
		
		#endregion

		#region AddNewMember

		public GlobalDataSource Add ()
		{
			return Add ( ObjectId.NewId () );
		}
		
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null without
		/// adding anything when the factory gives null or an object whose IsValid is already true.
		/// </summary>
		public GlobalDataSource Add ( ObjectId id )
		{
			GlobalDataSource newMember = null;
			if ( !IsReadOnly )
			{
				GlobalDataSource member = Repository.Factory.CreateGlobalDataSource( id );
				if ( member != null && !member.IsValid )
				{
					member.InitNewObject ();
					AddMemberToCollection ( member );
					newMember = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException ( GetType (), GetObjectType () );
			}
			return newMember;
		}
		
		internal override void OnObjectAdded ( ObjectInsertedNotification notification )
		{
			// Notifications are ignored on read-only collections and while a refresh is requested.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				GlobalDataSource member = Repository.Factory.CreateGlobalDataSource(objectId);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member);
				}
			}
		}

		#endregion

		#region CollectionViewFactory

		public GlobalDataSourcesViewFactory ViewFactory
		{
			get
			{
				// A new view factory is built on every access.
				return new GlobalDataSourcesViewFactory ( this );
			}
		}

		public sealed class GlobalDataSourcesViewFactory : CollectionViewFactory<GlobalDataSources, GlobalDataSource>
		{
			internal GlobalDataSourcesViewFactory ( GlobalDataSources collection ) : base ( collection )
			{}

			public GlobalDataSources CreateFilteredView ( SelectionFilter filter )
			{
				ArgumentValidator.IsNotNull ( "filter", filter );
				GlobalDataSources view = Collection.Repository.Factory.CreateGlobalDataSources(null, true);
				if ( view != null )
				{
					// The view is initialized from this collection, gets the filter text as an
					// extra custom filter and is then marked read-only, so Add and AddMany on it
					// throw.
					view.Init ( Collection );
					view.SelectionSettings.CustomFilters.Add ( filter.ToString () );
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		#endregion

		#region Bulk

        public GlobalDataSourceBulk CreateBulk()
		{
			// Passes parent index -1 and a null parent getter to the bulk.
			return new GlobalDataSourceBulk ( -1, null );
		}

		public void AddMany ( GlobalDataSourceBulk bulk )
		{
			if (!IsReadOnly)
			{
				// The bulk is turned into a general bulk and run for the GlobalDataSource type.
				// Only returned rows that pass BelongsToCollection become members.
				GeneralBulk xmlBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> bulkData = xmlBulk.Execute ( GetObjectType () );
				CreateMembers ( bulkData.Where ( BelongsToCollection ) );
			}
			else
			{
				throw new CollectionIsReadOnlyException ( GetType (), GetObjectType () );
			}
		}

		/// <summary>
		/// Builds a general bulk load. CreateBulkForCollectionLoading differs only in passing
		/// BulkLoadType.ForLoading.
		/// </summary>
		public IBulkGeneralLoad<GlobalDataSources> CreateBulkLoad ( DataLoadingType loadingType = DataLoadingType.Partial, DataReturnType returnType = DataReturnType.Untyped )
		{
			return new GlobalDataSourcesBulkLoadFactory ( BulkLoadType.General, this, loadingType, returnType );
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading ( DataLoadingType loadingType = DataLoadingType.Partial, DataReturnType returnType = DataReturnType.Untyped )
		{
			return new GlobalDataSourcesBulkLoadFactory ( BulkLoadType.ForLoading, this, loadingType, returnType );
		}

		sealed class GlobalDataSourcesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<GlobalDataSources>
		{
			private readonly GlobalDataSources _collection;

			internal GlobalDataSourcesBulkLoadFactory ( BulkLoadType bulkLoadType, GlobalDataSources collection, DataLoadingType loadingType, DataReturnType returnType )
				: base ( bulkLoadType, collection.Repository, ObjectDescriptors.GlobalDataSource, collection.SelectionSettings, loadingType, returnType )
			{
				_collection = collection;
			}

			public override void Load ()
			{
				// Loads into this collection's BulkLoadingCollectionAccess with the last flag
				// false. LoadToCollection instead fills a newly created collection with the flag
				// true and returns it.
				LoadBulkData ( _collection.BulkLoadingCollectionAccess, ObjectDescriptors.GlobalDataSource.PropertiesOwner, false );
			}

			public GlobalDataSources LoadToCollection ()
			{
				GlobalDataSources collection = Repository.Factory.CreateGlobalDataSources(null, true);
				LoadBulkData ( collection.BulkLoadingCollectionAccess, ObjectDescriptors.GlobalDataSource.PropertiesOwner, true );
				return collection;
			}
		}
		#endregion
	}
}
