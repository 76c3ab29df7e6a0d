using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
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
    /// ContentProviders is a collection of ContentProvider objects.
    /// </summary>
    public class ContentProviders : DataCollectionBase<ContentProvider>
    {
        #region Initialization

        /// <summary>
        /// Gets a ContentProvider object from the cache or selects it when it is not cached.
        /// </summary>
        /// <param name="repository">Source repository object.</param>
        /// <param name="id">OID of the ContentProvider object to get.</param>
        /// <param name="checkTypeConsistency">Flag for cache type consistency</param>
        /// <returns>Requested ContentProvider object or null.</returns>
        internal static ContentProvider GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
        {
            // A null or empty id returns null without touching the cache or the store.
            if( !( ObjectId.IsNullOrEmpty( id ) ) )
            {
                ContentProvider cached;
                // Cache visibility is checked for the repository user of this registration, not
                // for the calling user.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );

                if( repository.Cache.GetObjectIfVisible( user, id, out cached, checkTypeConsistency ) )
                {
                    return cached;
                }

                // Only on a cache miss does a parentless collection select the object by id; when
                // nothing matches, GetOnlyOne decides what is returned.
                ContentProviders found = repository.Factory.CreateContentProviders( null, true );
                if( found != null )
                {
                    found.Init( id );
                    return found.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentProviders" /> class.
        /// </summary>
        /// <param name="parent">Parent of a new collection</param>
        protected internal ContentProviders( DataObjectBase parent )
            : base( parent )
        {
        }
        #endregion

        #region DataCollectionBase special members

        /// <summary>
        /// Gets ContentProvider type object.
        /// </summary>
        /// <returns>ContentProvider type object.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ContentProvider;
        }

        /// <summary>
        /// Creates a ContentProvider object with its properties set from the passed data.
        /// </summary>
        /// <param name="data">Properties values for a new instance.</param>
        /// <param name="loadingType">Data loading type.</param>
        /// <returns>New instance of ContentProvider object.</returns>
        internal override ContentProvider CreateMember( ArrayList data, DataLoadingType loadingType )
        {
            // The id is read from its fixed column in the row and rebuilt from its string form.
            var id = new ObjectId( data[ ObjectProperties.IdProperty.Index ].ToString() );
            ContentProvider member = Repository.Factory.CreateContentProvider( id );
            // The factory may hand back an instance that is already valid, for example one that is
            // already cached; such an instance keeps its data and the row is not applied to it.
            if( member != null && !( member.IsValid ) )
            {
                member.InitObjectData( data, loadingType );
            }

            return member;
        }

        #endregion

        #region Public property and method members

        /// <summary>
        /// Adds a new ContentProvider with a new OID to the collection.
        /// </summary>
        /// <returns>New instance of a ContentProvider object.</returns>
        public ContentProvider Add()
        {
            // Each call creates a fresh OID, so repeated calls never collide on id.
            return Add( ObjectId.NewId() );
        }

        /// <summary>
        /// Adds a new ContentProvider object with the given OID to the collection.
        /// </summary>
        /// <param name="id">OID of a new object to add.</param>
        /// <returns>New instance of a ContentProvider object with the specified OID.</returns>
        public ContentProvider Add( ObjectId id )
        {
            ContentProvider added = null;

            // A read-only collection, such as a filtered view, always throws instead of returning
            // null.
            if( !( IsReadOnly ) )
            {
                ContentProvider member = Repository.Factory.CreateContentProvider( id );
                // When the factory returns null or an already valid object for this id, nothing is
                // added and the method returns null.
                if( member != null && !( member.IsValid ) )
                {
                    member.InitNewObject();

                    AddMemberToCollection( member, true );
                    added = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException( GetType(), GetObjectType() );
            }

            return added;
        }

        /// <summary>
        /// Notifies the collection that a new ContentProvider object has been created in the library.
        /// </summary>
        /// <param name="notification">Object added notification</param>
        internal override void OnObjectAdded( ObjectInsertedNotification notification )
        {
            // Notifications are ignored for read-only views and while a refresh is pending,
            // because a refresh reloads the members anyway.
            if( !IsReadOnly && !IsRefreshRequested )
            {
                // The notification row holds the id as an ObjectId already, so it is cast rather
                // than parsed.
                var id = ( ObjectId )notification.Data[ ObjectProperties.IdProperty.Index ];
                ContentProvider member = Repository.Factory.CreateContentProvider( id );
                if( member != null && !( member.IsValid ) )
                {
                    member.InitObjectData( notification );
                    AddMemberToCollection( member, true );
                }
            }
        }

        #region Views

        /// <summary>
        /// Gets the ContentProviders object view factory.
        /// </summary>
        public ContentProvidersViewFactory ViewFactory
        {
            get
            {
                // A new factory is built on each access and wraps this collection.
                return new ContentProvidersViewFactory( this );
            }
        }

        /// <summary>
        /// ContentProviders collection view factory class.
        /// </summary>
        public sealed class ContentProvidersViewFactory : CollectionViewFactory< ContentProviders, ContentProvider >
        {
            internal ContentProvidersViewFactory( ContentProviders collection ) : base( collection )
            {
            }

            /// <summary>
            /// Gets a read-only ContentProviders view with the objects filtered by the SelectionFilter.
            /// </summary>
            /// <param name="filter">SelectionFilter with filtering conditions applied to the collection.</param>
            /// <returns>ContentProviders collection view.</returns>
            public ContentProviders CreateFilteredView( SelectionFilter filter )
            {
                ArgumentValidator.IsNotNull( "filter", filter );

                // The view is a separate parentless collection that starts from this collection's
                // settings and then adds the filter text as a custom condition.
                ContentProviders view = Collection.Repository.Factory.CreateContentProviders( null, true );
                if( view != null )
                {
                    view.Init( Collection );
                    view.SelectionSettings.CustomFilters.Add( filter.ToString() );
                    // The view is marked read-only last, so Add and AddMany on it throw.
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        #endregion

        #endregion

        #region BULK

        /// <summary>
        /// Creates an empty bulk for ContentProvider type object.
        /// </summary>
        /// <returns>Empty bulk for ContentProvider type of object.</returns>
        public ContentProviderBulk CreateBulk()
        {
            // Minus one and null give a bulk that is not tied to any existing operation.
            return new ContentProviderBulk( -1, null );
        }

        /// <summary>
        /// Creates new objects in the collection together with the underlying library system objects.
        /// </summary>
        /// <param name="bulk">Bulk with objects to create.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when a collection is read only.</exception>
        public void AddMany( ContentProviderBulk bulk )
        {
            if( !IsReadOnly )
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection( bulk );
                // The bulk runs against the store first, and only then are members created
                // locally.
                var bulkResult = generalBulk.Execute( GetObjectType() );

                // Only results that belong to this collection become members, and duplicates are
                // skipped.
                CreateMembers( bulkResult.Where( BelongsToCollection ), DataLoadingType.DisableDuplicates );
                return;
            }

            throw new CollectionIsReadOnlyException( GetType(), GetObjectType() );
        }

        /// <summary>
        /// Creates general bulk load interface which is counting loading criteria for ContentProvider type of object.
        /// </summary>
        /// <param name="loadingType">Loading type. It determines an order in which the results are created and the duplicates.</param>
        /// <param name="returnType">Return type. It determines how much data is retrieved from the Library.</param>
        /// <returns>General bulk load criteria interface.</returns>
        public IBulkGeneralLoad<ContentProviders> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.DisableDuplicates,
                                                                  DataReturnType returnType = DataReturnType.LoadForDataAccess )
        {
            return new ContentProvidersBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
        }

        /// <summary>
        /// Creates bulk load interface which is counting loading criteria for ContentProvider type of object. Will load and keep the data in memory.
        /// </summary>
        /// <param name="loadingType">Loading type. It determines an order in which the results are created and the duplicates.</param>
        /// <param name="returnType">Return type. It determines how much data is retrieved from the Library.</param>
        /// <returns>Bulk load for collection criteria interface.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading( DataLoadingType loadingType = DataLoadingType.DisableDuplicates,
                                                                   DataReturnType returnType = DataReturnType.LoadForDataAccess )
        {
            return new ContentProvidersBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
        }

        /// <summary>
        /// The factory which is creating ContentProviders from the retrieved bulk data.
        /// </summary>
        private sealed class ContentProvidersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ContentProviders>
        {
            private readonly ContentProviders _collection;

            internal ContentProvidersBulkLoadFactory( BulkLoadType bulkLoadType, ContentProviders collection, DataLoadingType loadingType,
                                                      DataReturnType returnType )
                : base( bulkLoadType, collection.Repository, ObjectDescriptors.ContentProvider, collection.SelectionSettings, loadingType, returnType )
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads criteria data to the ContentProviders bulk collection access.
            /// </summary>
            public override void Load()
            {
                // Load fills this collection itself, while LoadToCollection fills a new detached
                // collection; the last argument tells the two modes apart.
                LoadBulkData( _collection.BulkLoadingCollectionAccess, ObjectDescriptors.ContentProvider .PropertiesOwner, false );
            }

            /// <summary>
            /// Loads a ContentProviders collection from the retrieved bulk data.
            /// </summary>
            /// <returns>Read and initialized ContentProviders collection.</returns>
            public ContentProviders LoadToCollection()
            {
                ContentProviders loadedView = Repository.Factory.CreateContentProviders( null, true );
                LoadBulkData( loadedView.BulkLoadingCollectionAccess, ObjectDescriptors.ContentProvider .PropertiesOwner, true );
                return loadedView;
            }
        }
        #endregion
    }
}
