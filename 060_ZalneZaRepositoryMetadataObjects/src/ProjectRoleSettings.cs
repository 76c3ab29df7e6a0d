using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A collection of <see cref="ProjectRoleSetting"/> objects.
	/// </summary>
	public class ProjectRoleSettings : DataCollectionBase<ProjectRoleSetting>
	{
		/// <summary>
		/// Get Or select for ProjectRoleSetting.
		/// </summary>
		/// <param name="repository">Repository object to get data from.</param>
		/// <param name="id">Object ID.</param>
		/// <param name="checkTypeConsistency">Object type check consistency true/false </param>
		internal static ProjectRoleSetting GetOrSelect( Repository repository, ObjectId id, Boolean checkTypeConsistency = true )
		{
			// A null or empty id returns null without touching the cache or the store.
			if ( !ObjectId.IsNullOrEmpty( id ) )
			{
				ProjectRoleSetting result;

				var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );

				// A visible cached instance is returned without querying the store.
				if ( repository.Cache.GetObjectIfVisible( repositoryUser, id, out result, checkTypeConsistency ) )
				{
					return result;
				}

				// On a cache miss a detached collection selects the single setting by id.
				var members =  repository.Factory.CreateProjectRoleSettings( null, true );

				if ( members != null )
				{
					members.Init( id );

					return members.GetOnlyOne();
				}
			}

			return null;
		}

		/// <summary>
		/// Create an instance of the collection.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		protected internal ProjectRoleSettings( DataObjectBase parent ) : base( parent )
		{
		}

		/// <summary>
		/// Returns Repository object type.
		/// </summary>
		/// <returns>Repository object type for the collection member.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ProjectRoleSetting.ObjectType;
		}

		/// <summary>
		/// Initializes a new repository object based on the values from the list.
		/// </summary>
		/// <param name="data">List of data values to initialize the object with.</param>
		/// <param name="loadingType">Type of the loading that needs to be performed.</param>
		/// <returns>A newly instantiated collection member from the specified data.</returns>
		internal override ProjectRoleSetting CreateMember( ArrayList data, DataLoadingType loadingType )
		{
			// The id is rebuilt from the string form of the id column.
			var id = new ObjectId( data[ ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index ].ToString() );

			var member = this.Repository.Factory.CreateProjectRoleSetting( id );

			// Only an instance that is not yet valid is filled from the row.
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
		public ProjectRoleSetting Add()
		{
			return this.Add( ObjectId.NewId() );
		}

		/// <summary>
		/// Adds the member to the collection.
		/// </summary>
		/// <param name="id">Id to be used.</param>
		/// <returns>The member that is added to the collection; or null if it cannot be added</returns>
		public ProjectRoleSetting Add( ObjectId id )
		{
			ProjectRoleSetting result = null;

			// A read-only collection, such as a filtered view, throws rather than returning null.
			if ( !this.IsReadOnly )
			{
				var member = this.Repository.Factory.CreateProjectRoleSetting( id );

				if ( member != null && !member.IsValid )
				{
					member.InitNewObject();

					// Setting IDRole also applies the parent change, so the new setting is linked
					// to this collection's parent before it is added.
					member.IDRole = this.ParentObject.Id;
					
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
			// Read-only views and collections awaiting a refresh ignore the notification.
			if ( !this.IsReadOnly && !this.IsRefreshRequested )
			{
				var memberId = ( ObjectId ) notification.Data[ ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index ];

				var member = this.Repository.Factory.CreateProjectRoleSetting( memberId );

				// An already valid instance is not added again, so a repeated notification adds
				// nothing.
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
		public ProjectRoleSettingsViewFactory ViewFactory
		{
			get
			{
				return new ProjectRoleSettingsViewFactory( this );
			}
		}

		/// <summary>
		/// Creates a bulk object that can be used to add multiple project role settings to the collection.
		/// </summary>
		/// <returns>Bulk instance.</returns>
		public ProjectRoleSettingBulk CreateBulk()
		{
			// The parent id is read through a delegate when the bulk needs it.
			return new ProjectRoleSettingBulk( 1, () => this.ParentObject.Id );
		}

		/// <summary>
		/// Adds multiple project role settings to the collection based on the input bulk object.
		/// </summary>
		/// <param name="bulk">Bulk instance to execute.</param>
		public void AddMany( ProjectRoleSettingBulk bulk )
		{
			if ( !this.IsReadOnly )
			{
				var bulkExecutor = this.Repository.BulkFactory.FromBulkCollection( bulk );

				var roles = bulkExecutor.Execute( this.GetObjectType() );

				// Only created settings that belong to this collection become members.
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
		public IBulkGeneralLoad<ProjectRoleSettings> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.LightLoad, 
                                                                     DataReturnType returnType = DataReturnType.UpdateExisting )
		{
			return new ProjectRoleSettingsBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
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
			return new ProjectRoleSettingsBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
		}

		#region View

		/// <summary>
		/// Factory for creating views of the collection.
		/// </summary>
		public sealed class ProjectRoleSettingsViewFactory : CollectionViewFactory<ProjectRoleSettings, ProjectRoleSetting>
		{
			/// <summary>
			/// Creates a filtered view of the members in the collection based on the filter.
			/// </summary>
			/// <param name="filter">Selection filter.</param>
			/// <returns>Collection view.</returns>
			public ProjectRoleSettings CreateFilteredView( SelectionFilter filter )
			{
				// A null filter is rejected before any view is created.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull( "filter", filter, null );

				var view = this.Collection.Repository.Factory.CreateProjectRoleSettings( null, true );

				if ( view != null )
				{
					view.Init( this.Collection );
					view.SelectionSettings.CustomFilters.Add( filter.ToString() );
					// The view is read-only, so adding through it throws.
					view.IsReadOnly = true;
				}

				return view;
			}

			/// <summary>
			/// Factory constructor.
			/// </summary>
			/// <param name="collection">Collection to create the view for.</param>
			internal ProjectRoleSettingsViewFactory( ProjectRoleSettings collection )
				: base( collection )
			{
			}
		}

		#endregion View

		#region BulkLoad

		/// <summary>
		/// Factory for creating ProjectRoleSetting bulk objects.
		/// </summary>
		private sealed class ProjectRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectRoleSettings>
		{
			/// <summary>
			/// Collection to load to.
			/// </summary>
			private readonly ProjectRoleSettings _collection;

			/// <summary>
			/// Factory method constructor.
			/// </summary>
			/// <param name="bulkLoadType">Type of the bulk load.</param>
			/// <param name="collection">Collection to load to.</param>
			/// <param name="loadingType">Data loading type.</param>
			/// <param name="returnType">Data return type.</param>
			internal ProjectRoleSettingsBulkLoadFactory( BulkLoadType bulkLoadType, ProjectRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType )
				: base( bulkLoadType, collection.Repository, ProjectRoleSetting.ObjectType, collection.SelectionSettings, loadingType, returnType )
			{
				this._collection = collection;
			}

			/// <summary>
			/// Loads Bulk data.
			/// </summary>
			public override void Load()
			{
				this.LoadBulkData( this._collection.BulkLoadingCollectionAccess, ProjectRoleSetting.ObjectType.PropertiesOwner, false );
			}

			/// <summary>
			/// Loads current bulk data to a new collection.
			/// </summary>
			/// <returns>Filled collection.</returns>
			public ProjectRoleSettings LoadToCollection()
			{
				var collection = this.Repository.Factory.CreateProjectRoleSettings( null, true );

				// Loads into a newly created collection, marked as new by the true flag.
				this.LoadBulkData( collection.BulkLoadingCollectionAccess, ProjectRoleSetting.ObjectType.PropertiesOwner, true );

				return collection;
			}
		}

		#endregion
	}
}
