/*
 * Manages a collection of global settings, with name lookup that ignores case, single and bulk
 * creation, filtered read-only views and bulk loading. Members come from CreateMember for loaded
 * rows, Add for new objects and OnObjectAdded for insert notifications. In each path
 * Repository.Factory supplies the instance, and it is initialized only while its IsValid is false.
 * AddMany and the nested bulk load factory move data through the bulk classes rather than one
 * object at a time.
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
	public class GlobalSettings : DataCollectionBase<GlobalSetting>
	{
	    #region Static Member

		/// <summary>
		/// Lookup order: a null or empty id returns null at once. Next comes the repository cache
		/// for the current repository user. Last, a new collection is initialized with this id and
		/// its single member is returned. If the factory returns null, this returns null too.
		/// </summary>
		internal static GlobalSetting GetOrSelect ( Repository repository, ObjectId id, bool checkTypeConsistency = true )
		{
			if ( !ObjectId.IsNullOrEmpty ( id ) )
			{
				GlobalSetting cachedMember;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser ( repository.Registration.Id );
				if ( repository.Cache.GetObjectIfVisible ( user, id, out cachedMember, checkTypeConsistency ) )
				{
					return cachedMember;
				}

				var collection = repository.Factory.CreateGlobalSettings(null, true);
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

		protected internal GlobalSettings( DataObjectBase parent ) : base ( parent )
		{}

		#endregion


		// Collection indexers

		#region CollectionAccess
		public GlobalSetting this [ string memberName ] // Name
		{
			get
			{
				GlobalSetting member = Name ( memberName );
				// Whether a missing name throws depends on Repository.IndexerThrowsException; when
				// it is false, the indexer returns null.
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
			// Uses the same case-insensitive match as the indexer but never throws.
			return Name ( name ) != null;
		}

		public Boolean TryGet (String name, out GlobalSetting item)
		{
			item = Name ( name );
			return item != null;
		}

		public GlobalSetting TryGet (String name)
		{
			return Name ( name );
		}

		/// <summary>
		/// Compares the ToUpper forms, so "timeout" finds a member named "TimeOut". Returns the
		/// first match, skips members whose Name is null, and returns null for a null argument.
		/// </summary>
		private GlobalSetting Name (string membername)
		{
			if (membername == null)
			{
				return null;
			}

			foreach (GlobalSetting member in this)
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
			return ObjectDescriptors.GlobalSetting;
		}

		#endregion

		#region CreateNewMember
		
		internal override GlobalSetting CreateMember ( ArrayList data, DataLoadingType loadingType )
		{
			// The id is parsed back from the ToString text of the id column.
			var id = new ObjectId ( data[ObjectProperties.IdProperty.Index].ToString () );
			GlobalSetting member = Repository.Factory.CreateGlobalSetting( id );
			// An object from the factory with IsValid already true keeps its current data, and the
			// row is not applied.
			if ( member != null && !member.IsValid )
			{
				member.InitObjectData ( data, loadingType );
			}
			return member;
		}
		
		#endregion

		#region AddNewMember

		public GlobalSetting Add ()
		{
			// Generates a new id with ObjectId.NewId and passes it on.
			return Add ( ObjectId.NewId () );
		}
		
		/// <summary>
		/// A read-only collection throws CollectionIsReadOnlyException. Otherwise it returns null,
		/// and adds nothing, when the factory gives null or an object that is already valid.
		/// </summary>
		public GlobalSetting Add ( ObjectId id )
		{
			GlobalSetting newMember = null;
			if ( !IsReadOnly )
			{
				GlobalSetting member = Repository.Factory.CreateGlobalSetting( id );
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
			// Inserts that arrive while the collection is read-only or a refresh is requested are
			// dropped.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				GlobalSetting member = Repository.Factory.CreateGlobalSetting(objectId);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member);
				}
			}
		}

		#endregion

		#region CollectionViewFactory

		public GlobalSettingsViewFactory ViewFactory
		{
			get
			{
				// Each access builds a new view factory over this collection.
				return new GlobalSettingsViewFactory ( this );
			}
		}

		public sealed class GlobalSettingsViewFactory : CollectionViewFactory<GlobalSettings, GlobalSetting>
		{
			internal GlobalSettingsViewFactory ( GlobalSettings collection ) : base ( collection )
			{}

			public GlobalSettings CreateFilteredView ( SelectionFilter filter )
			{
				// ArgumentValidator.IsNotNull checks the filter before any view is created.
				ArgumentValidator.IsNotNull ( "filter", filter );
				GlobalSettings view = Collection.Repository.Factory.CreateGlobalSettings(null, true);
				if ( view != null )
				{
					view.Init ( Collection );
					view.SelectionSettings.CustomFilters.Add ( filter.ToString () );
					// Marking the view read-only makes Add and AddMany on it throw
					// CollectionIsReadOnlyException.
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		#endregion

		#region Bulk

        public GlobalSettingBulk CreateBulk()
		{
			// Creates a bulk with parent index -1 and no parent getter.
			return new GlobalSettingBulk ( -1, null );
		}

		public void AddMany ( GlobalSettingBulk bulk )
		{
			if (!IsReadOnly)
			{
				GeneralBulk xmlBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> bulkData = xmlBulk.Execute ( GetObjectType () );
				// Rows returned by the executed bulk go through BelongsToCollection, and only
				// those it accepts become members.
				CreateMembers ( bulkData.Where ( BelongsToCollection ) );
			}
			else
			{
				throw new CollectionIsReadOnlyException ( GetType (), GetObjectType () );
			}
		}

		public IBulkGeneralLoad<GlobalSettings> CreateBulkLoad ( DataLoadingType loadingType = DataLoadingType.Partial, DataReturnType returnType = DataReturnType.Untyped )
		{
			return new GlobalSettingsBulkLoadFactory ( BulkLoadType.General, this, loadingType, returnType );
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading ( DataLoadingType loadingType = DataLoadingType.Partial, DataReturnType returnType = DataReturnType.Untyped )
		{
			// Same factory as CreateBulkLoad, but with BulkLoadType.ForLoading.
			return new GlobalSettingsBulkLoadFactory ( BulkLoadType.ForLoading, this, loadingType, returnType );
		}

		sealed class GlobalSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<GlobalSettings>
		{
			private readonly GlobalSettings _collection;

			internal GlobalSettingsBulkLoadFactory ( BulkLoadType bulkLoadType, GlobalSettings collection, DataLoadingType loadingType, DataReturnType returnType )
				: base ( bulkLoadType, collection.Repository, ObjectDescriptors.GlobalSetting, collection.SelectionSettings, loadingType, returnType )
			{
				_collection = collection;
			}

			public override void Load ()
			{
				// Loads into this collection with the flag false. LoadToCollection instead creates
				// a new collection, loads into it with the flag true and returns it.
				LoadBulkData ( _collection.BulkLoadingCollectionAccess, ObjectDescriptors.GlobalSetting.PropertiesOwner, false );
			}

			public GlobalSettings LoadToCollection ()
			{
				GlobalSettings collection = Repository.Factory.CreateGlobalSettings(null, true);
				LoadBulkData ( collection.BulkLoadingCollectionAccess, ObjectDescriptors.GlobalSetting.PropertiesOwner, true );
				return collection;
			}
		}
		#endregion
	}
}
