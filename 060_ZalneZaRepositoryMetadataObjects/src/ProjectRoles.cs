using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A collection of <see cref="ProjectRole"/> objects.
	/// </summary>
	public class ProjectRoles : DataCollectionBase<ProjectRole>
	{
		/// <summary>
		/// Get Or select for ProjectRole.
		/// </summary>
		/// <param name="repository">Repository object to get data from.</param>
		/// <param name="id">Object ID.</param>
		/// <param name="checkTypeConsistency">Object type check consistency true/false </param>
		internal static ProjectRole GetOrSelect( Repository repository, ObjectId id, Boolean checkTypeConsistency = true )
		{
			// A null or empty id never reaches the cache or the store; the method returns null for
			// it.
			if ( !ObjectId.IsNullOrEmpty( id ) )
			{
				ProjectRole result;

				// The cache lookup is made on behalf of the repository user registered for this
				// repository, so visibility depends on that user.
				var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );

				// A cached object visible to this user is returned directly, without a round trip
				// to the store.
				if ( repository.Cache.GetObjectIfVisible( repositoryUser, id, out result, checkTypeConsistency ) )
				{
					return result;
				}

				// On a cache miss a detached collection is created only to select the single role
				// by id.
				var members =  repository.Factory.CreateProjectRoles( null, true );

				// The factory may return null, in which case the lookup falls through to return
				// null.
				if ( members != null )
				{
					members.Init( id );

					// GetOnlyOne is expected to yield the one member matching the id selected
					// above.
					return members.GetOnlyOne();
				}
			}

			return null;
		}

		/// <summary>
		/// Create an instance of the collection.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		protected internal ProjectRoles( DataObjectBase parent ) : base( parent )
		{
		}

		/// <summary>
		/// Gets a member from the collection based on the specified name.
		/// </summary>
		/// <param name="memberName">The name of the member to retrieve from the collection.</param>
		/// <returns>Retrieved collection member.</returns>
		public ProjectRole this[ String memberName ]
		{
			get
			{
				// Lookup by name is case-insensitive; a missing name yields null unless the
				// repository is configured to throw.
				var member = this.Name( memberName );

				// Throwing is opt-in through the repository setting, so callers must handle both
				// null and the exception.
				if ( member == null && this.Repository.IndexerThrowsException )
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( this.GetType(), this.GetObjectType(), memberName );
				}

				return member;
			}
		}

		/// <summary>
		/// Checks if the member with the specified Name exists in the collection.
		/// </summary>
		/// <param name = "name">The name of the member to locate.</param>
		/// <returns>True if the collection contains the specified Name; otherwise false.</returns>
		public Boolean ContainsName( String name )
		{
			return this.Name( name ) != null;
		}

		/// <summary>
		/// Tries to get a member based on the specified Name.
		/// </summary>
		/// <param name = "name">Name value corresponding to the desired member.</param>
		/// <param name = "item">Member with the specified Name.</param>
		/// <returns>True if the member is found; otherwise false.</returns>
		public Boolean TryGet( String name, out ProjectRole item )
		{
			item = this.Name( name );

			return item != null;
		}

		/// <summary>
		/// Tries to get a member based on the specified Name.
		/// </summary>
		/// <param name = "name">Name value corresponding to the desired member.</param>
		/// <returns>Member which has the specified Name value; or null if the member is not found.</returns>
		public ProjectRole TryGet( String name )
		{
			return this.Name( name );
		}

		/// <summary>
		/// Gets a member from the collection based on the specified Name.
		/// </summary>
		/// <param name="membername">The Name value corresponding to the desired member.</param>
		/// <returns>Member which has the specified Name value; or null if the member is not found.</returns>
		private ProjectRole Name( String membername )
		{
			// A null name never matches, even a member whose name is null.
			if ( membername == null )
			{
				return null;
			}
			
			// This is a linear scan; with duplicate names differing only in case, the first member
			// enumerated wins.
			foreach ( var member in this )
			{
				// Both names are upper-cased with the current culture before comparing, so "role"
				// and "ROLE" match.
				if ( member != null && member.Name != null && member.Name.ToUpper().Equals( membername.ToUpper() ) )
				{
					return member;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns Repository object type.
		/// </summary>
		/// <returns>Repository object type for the collection member.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectRole;
		}

		/// <summary>
		/// Initializes a new repository object based on the values from the list.
		/// </summary>
		/// <param name="data">List of data values to initialize the object with.</param>
		/// <param name="loadingType">Type of the loading that needs to be performed.</param>
		/// <returns>A newly instantiated collection member from the specified data.</returns>
		internal override ProjectRole CreateMember( ArrayList data, DataLoadingType loadingType )
		{
			// The id is rebuilt from the string form of the id column, so any value whose ToString
			// yields a valid id is accepted.
			var id = new ObjectId( data[ ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index ].ToString() );

			var member = this.Repository.Factory.CreateProjectRole( id );

			// Only a member that is not yet valid is initialised from the row, so an instance the
			// factory already holds keeps its data.
			if ( member != null && !member.IsValid )
			{
				member.InitObjectData( data, loadingType );
			}

			return member;
		}

		/// <summary>
		/// Adds a new member to the collection.
		/// </summary>
		/// <returns>The member that is added to the collection; or null if it cannot be added</returns>
		public ProjectRole Add()
		{
			// A fresh id is generated for each call.
			return this.Add( ObjectId.NewId() );
		}

		/// <summary>
		/// Adds the member to the collection.
		/// </summary>
		/// <param name="id">Id to be used.</param>
		/// <returns>The member that is added to the collection; or null if it cannot be added</returns>
		public ProjectRole Add( ObjectId id )
		{
			ProjectRole result = null;

			// A read-only collection, such as a filtered view, throws instead of returning null.
			if ( !this.IsReadOnly )
			{
				var member = this.Repository.Factory.CreateProjectRole( id );

				// If the factory returns null or an already valid instance for this id, nothing is
				// added and null is returned.
				if ( member != null && !member.IsValid )
				{
					member.InitNewObject();

					// The project link is set only when the collection hangs under a project;
					// otherwise the role has no project assigned here.
					if ( ParentObject is Project )
					{
						member.Project = ( Project ) ParentObject;
					}

					// The member is added after its parent link is set, so the collection receives
					// a fully linked object.
					this.AddMemberToCollection( member, true );
			
					result = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException( this.GetType(), this.GetObjectType() );
			}

			return result;
		}

		/// <summary>
		/// Handles the object add notification that is sent from the repository.
		/// </summary>
		/// <param name="notification">Notification to process.</param>
		internal override void OnObjectAdded( ObjectInsertedNotification notification )
		{
			// Notifications are ignored by read-only views and by collections awaiting a refresh,
			// since the refresh reloads the members anyway.
			if ( !this.IsReadOnly && !this.IsRefreshRequested )
			{
				// The notification carries the id as an ObjectId, so it is cast here rather than
				// parsed from a string as in CreateMember.
				var memberId = ( ObjectId ) notification.Data[ ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index ];

				var member = this.Repository.Factory.CreateProjectRole( memberId );

				// An instance already valid is not re-added, which keeps a repeated notification
				// from adding the same object twice.
				if ( member != null && !member.IsValid )
				{
					member.InitObjectData( notification );

					this.AddMemberToCollection( member, true );
				}
			}
		}

		/// <summary>
		/// View factory for the collection.
		/// </summary>
		public ProjectRolesViewFactory ViewFactory
		{
			get
			{
				return new ProjectRolesViewFactory( this );
			}
		}

		/// <summary>
		/// Creates bulk that can be used to add multiple project roles to the collection.
		/// </summary>
		/// <returns>Bulk instance.</returns>
		public ProjectRoleBulk CreateBulk()
		{
			// The parent id is supplied through a delegate, so it is read when the bulk needs it
			// rather than when the bulk is created.
			return new ProjectRoleBulk( 1, () => this.ParentObject.Id );
		}

		/// <summary>
		/// Adds multiple project roles to the collection based on the input bulk object.
		/// </summary>
		/// <param name="bulk">Bulk instance to execute.</param>
		public void AddMany( ProjectRoleBulk bulk )
		{
			if ( !this.IsReadOnly )
			{
				var bulkExecutor = this.Repository.BulkFactory.FromBulkCollection( bulk );

				var roles = bulkExecutor.Execute( this.GetObjectType() );

				// Only executed roles that belong to this collection become members; others
				// created by the bulk are left out.
				this.CreateMembers( roles.Where( this.BelongsToCollection ) );
			}
			else
			{
				throw new CollectionIsReadOnlyException( this.GetType(), this.GetObjectType() );
			}
		}

		/// <summary>
		/// Creates bulk load factory for the collection.
		/// </summary>
		/// <param name="loadingType">Data loading type.</param>
		/// <param name="returnType">Data return type.</param>
		/// <returns>Bulk load factory.</returns>
		public IBulkGeneralLoad<ProjectRoles> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.LightLoad, 
                                                              DataReturnType returnType = DataReturnType.UpdateExisting )
		{
			// General bulk loading supports loading into this collection or into a new one.
			return new ProjectRolesBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
		}

		/// <summary>
		/// Creates bulk load factory for the collection loading (loading collection members).
		/// </summary>
		/// <param name="loadingType">Data loading type.</param>
		/// <param name="returnType">Data return type.</param>
		/// <returns>Bulk load factory.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading( DataLoadingType loadingType = DataLoadingType.LightLoad, 
                                                                   DataReturnType returnType = DataReturnType.UpdateExisting )
		{
			// The same factory type is used, with the loading mode restricted to filling this
			// collection's members.
			return new ProjectRolesBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
		}

		#region View

		/// <summary>
		/// Factory for creating views of the collection.
		/// </summary>
		public sealed class ProjectRolesViewFactory : CollectionViewFactory<ProjectRoles, ProjectRole>
		{
			/// <summary>
			/// Creates a filtered view of the members in the collection based on the filter.
			/// </summary>
			/// <param name="filter">Selection filter.</param>
			/// <returns>Collection view.</returns>
			public ProjectRoles CreateFilteredView( SelectionFilter filter )
			{
				// A null filter is rejected before any view is created.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull( "filter", filter, null );

				var view = this.Collection.Repository.Factory.CreateProjectRoles( null, true );

				if ( view != null )
				{
					// The view starts from the source collection and then narrows it by the
					// filter's text form.
					view.Init( this.Collection );
					view.SelectionSettings.CustomFilters.Add( filter.ToString() );
					// Views are read-only, so Add and AddMany on them throw.
					view.IsReadOnly = true;
				}

				return view;
			}

			/// <summary>
			/// Factory constructor.
			/// </summary>
			/// <param name="collection">Collection to create the view for.</param>
			internal ProjectRolesViewFactory( ProjectRoles collection )
				: base( collection )
			{
			}
		}

		#endregion View

		#region BulkLoad

		/// <summary>
		/// Factory for creating ProjectRole bulk objects.
		/// </summary>
		private sealed class ProjectRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectRoles>
		{
			/// <summary>
			/// Collection to load to.
			/// </summary>
			private readonly ProjectRoles _collection;

			/// <summary>
			/// Factory method constructor.
			/// </summary>
			/// <param name="bulkLoadType">Type of the bulk load.</param>
			/// <param name="collection">Collection to load to.</param>
			/// <param name="loadingType">Data loading type.</param>
			/// <param name="returnType">Data return type.</param>
			internal ProjectRolesBulkLoadFactory( BulkLoadType bulkLoadType, ProjectRoles collection, DataLoadingType loadingType, DataReturnType returnType )
				: base( bulkLoadType, collection.Repository, ObjectDescriptors.ProjectRole, collection.SelectionSettings, loadingType, returnType )
			{
				this._collection = collection;
			}

			/// <summary>
			/// Loads Bulk data.
			/// </summary>
			public override void Load()
			{
				// Loads into this collection; the final false marks that it is not a new target
				// collection.
				this.LoadBulkData( this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRole.PropertiesOwner, false );
			}

			/// <summary>
			/// Loads current bulk data to a new collection.
			/// </summary>
			/// <returns>Filled collection.</returns>
			public ProjectRoles LoadToCollection()
			{
				var collection = this.Repository.Factory.CreateProjectRoles( null, true );

				// Unlike Load, results go to a newly created collection, and true marks it as
				// such.
				this.LoadBulkData( collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectRole.PropertiesOwner, true );

				return collection;
			}
		}

		#endregion
	}
}
