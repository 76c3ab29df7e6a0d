using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using b = ZalneZa.Common.Validation;
using c = ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata.Objects {
    //-------------------------------------------------------------------------
    /// <summary>
    /// Manual Groups Collection object. Represents a collection of <see cref="SsoManualGroup"/> objects.
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualGroups : DataCollectionBase< SsoManualGroup>
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets or selects the element by id.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="id">The id.</param>
        /// <param name="checkTypeConsistency">
        ///     true if check type consistency;
        ///     false otherwise.
        /// </param>
        /// <returns>SsoManualGroup</returns>
        //-------------------------------------------------------------------------
        internal static SsoManualGroup GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
        {
            if ( !ObjectId.IsNullOrEmpty( id ) )
            {
 SsoManualGroup ssomanualgroup;
                var repouser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
                if ( repository.Cache.GetObjectIfVisible( repouser, id, out ssomanualgroup, checkTypeConsistency ) )
                {
                    return ssomanualgroup;
                }
 SsoManualGroups ssomanualgroups = repository.Factory.CreateSsoManualGroups( null, true );
                if ( ssomanualgroups != null )
                {
                    ssomanualgroups.Init( id );
                    return ssomanualgroups.GetOnlyOne(); // causes data selection
                }
            }
 return null;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Prevents a default instance of the SsoManualGroups class from being created.
        /// </summary>
        /// <param name="parent">The parent.</param>
        //-------------------------------------------------------------------------
        protected internal SsoManualGroups( DataObjectBase parent )
            : base( parent )
        { }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the <see cref="SsoManualGroup"/> with the specified member name.
        /// </summary>
        /// <value>
        /// The <see cref="SsoManualGroup"/>.
        /// </value>
        /// <param name="memberName">Name of the member.</param>
        /// <returns>SsoManualGroup</returns>
        /// <exception cref="BI.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException">
        /// Thrown when the member does not exists in this collection or is not accesible for the user.
        /// </exception>
        //-------------------------------------------------------------------------
        public SsoManualGroup this[ string memberName ]
        {
            get
            {
 SsoManualGroup ssomanualgroup = Name( memberName );

                if ( ssomanualgroup == null && Repository.IndexerThrowsException )
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException( GetType(), GetObjectType(), memberName );
                }
 return ssomanualgroup;
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Containses the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///     true if contains; false otherwise.
        /// </returns>
        //-------------------------------------------------------------------------
        public bool ContainsName( string name )
        {
            return Name( name ) != null;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Tries the get.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="item">The item.</param>
        /// <returns>
        ///     true if true; false otherwise.
        /// </returns>
        //-------------------------------------------------------------------------
        public bool TryGet( string name, out SsoManualGroup item )
        {
            item = Name( name );
 return item != null;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Tries to get the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>SsoManualGroup</returns>
        //-------------------------------------------------------------------------
        public SsoManualGroup TryGet( string name )
        {
            return Name( name );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Names the specified membername.
        /// </summary>
        /// <param name="membername">The membername.</param>
        /// <returns>SsoManualGroup</returns>
        //-------------------------------------------------------------------------
        private SsoManualGroup Name( string membername )
        {
            if ( membername == null )
            {
 return null;
            }
            foreach ( SsoManualGroup ssomanualgroup in this )
            {
                if ( ssomanualgroup != null &&
                     ssomanualgroup.Name != null &&
                     ssomanualgroup.Name.ToUpper().Equals( membername.ToUpper() ) )
                {
 return ssomanualgroup;
                }
            }
 return null;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the type of the object for the current collection.
        /// </summary>
        /// <returns>ObjectDescriptor</returns>
        //-------------------------------------------------------------------------
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoManualGroup;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        /// <returns>SsoManualGroup</returns>
        //-------------------------------------------------------------------------
        internal override SsoManualGroup CreateMember( ArrayList data, DataLoadingType loadingType )
        {
            var id = new ObjectId( data[ ObjectProperties.IdProperty.Index ].ToString() );
 SsoManualGroup ssomanualgroup = Repository.Factory.CreateSsoManualGroup( id );
            if ( ssomanualgroup != null && !ssomanualgroup.IsValid )
            {
                ssomanualgroup.InitObjectData( data, loadingType );
            }
 return ssomanualgroup;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds this instance.
        /// </summary>
        /// <returns>SsoManualGroup</returns>
        //-------------------------------------------------------------------------
        public SsoManualGroup Add()
        {
            return Add( ObjectId.NewId() );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>SsoManualGroup</returns>
        /// <exception cref="BI.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the SsoManualGroup collection is read only.</exception>
        //-------------------------------------------------------------------------
        public SsoManualGroup Add( ObjectId id )
        {
            SsoManualGroup result = null;
            if( !IsReadOnly )
            {
                SsoManualGroup sso_manual_group = Repository.Factory.CreateSsoManualGroup( id );
                if( ( sso_manual_group != null ) && ( !sso_manual_group.IsValid ) )
                {
                    sso_manual_group.InitNewObject();
                    if( ( ParentObject != null ) && ( sso_manual_group.GetType() == ParentObject.GetType() ) )
                    {
                        sso_manual_group.IDParentManualGroup = ParentObject.Id;
                    }
                    AddMemberToCollection( sso_manual_group, true );
                    result = sso_manual_group;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException( GetType(), GetObjectType() );
            }
            return result;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Called when [object added].
        /// </summary>
        /// <param name="notification">The notification.</param>
        //-------------------------------------------------------------------------
        internal override void OnObjectAdded( ObjectInsertedNotification notification )
        {
            if ( !IsReadOnly && !IsRefreshRequested )
            {
 var id = (ObjectId)notification.Data[ ObjectProperties.IdProperty.Index ];
                SsoManualGroup ssomanualgroup = Repository.Factory.CreateSsoManualGroup( id );
                if ( ssomanualgroup != null && !ssomanualgroup.IsValid )
                {
                    ssomanualgroup.InitObjectData( notification );
                    AddMemberToCollection( ssomanualgroup, true );
                }
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Factory for creating sso manual groups
        /// </summary>
        //-------------------------------------------------------------------------
        public sealed class SsoManualGroupsViewFactory : CollectionViewFactory< SsoManualGroups, SsoManualGroup>
        {
            //-------------------------------------------------------------------------
            /// <summary>
            /// Initializes a new instance of the SsoManualGroupsViewFactory class.
            /// </summary>
            /// <param name="collection">The collection.</param>
            //-------------------------------------------------------------------------
            internal SsoManualGroupsViewFactory( SsoManualGroups collection )
                : base( collection )
            { }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Creates the filtered view.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>SsoManualGroups</returns>
            /// <exception cref="ZalneZa.Common.Validation.ArgumentValidationException">filter.</exception>
            /// <exception cref="BI.Repository.Metadata.Exceptions.SelectionCollectionException">Thrown when the selection failed.</exception>
            //-------------------------------------------------------------------------
             public SsoManualGroups CreateFilteredView(SelectionFilter filter)
             {
                 ArgumentValidator.IsNotNull("filter", filter);
                 SsoManualGroups collection_to_filter = this.Collection.Repository.Factory.CreateSsoManualGroups(null, true);
                 if (collection_to_filter != null)
                 {
                    collection_to_filter.Init(this.Collection);
                    collection_to_filter.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection_to_filter.IsReadOnly = true;
                 }
                 return collection_to_filter;
             }
 }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the view factory.
        /// </summary>
        /// <value>
        /// The view factory.
        /// </value>
        //-------------------------------------------------------------------------
        public SsoManualGroups.SsoManualGroupsViewFactory ViewFactory
        {
            get { return new SsoManualGroups.SsoManualGroupsViewFactory( this ); }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the bulk.
        /// </summary>
        /// <returns>SsoManualGroupBulk</returns>
        //-------------------------------------------------------------------------
        public SsoManualGroupBulk CreateBulk()
        {
            return new SsoManualGroupBulk( 3, () => ParentObject.Id );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds the many.
        /// </summary>
        /// <param name="bulk">The bulk.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the SsoManualGroup collection is read only.</exception>
        //-------------------------------------------------------------------------
        public void AddMany( SsoManualGroupBulk bulk )
        {
           if( !IsReadOnly )
           {
               GeneralBulk bulk_to_add = Repository.BulkFactory.FromBulkCollection( bulk );
               List<ArrayList> bulk_result = bulk_to_add.Execute( this.GetObjectType() );
               this.CreateMembers( bulk_result.Where( BelongsToCollection ) );
           }
           else
           {
               throw new CollectionIsReadOnlyException( GetType(), GetObjectType() );
           }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the bulk load.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns>IBulkGeneralLoad</returns>
        /// <exception cref="BI.Repository.Metadata.Exceptions.ObjectNotLoadedException">Thrown when can't be loaded.</exception>
        ///<exception cref="MethodFailedException">Thrown when the method can't execute instructions.</exception>
        //-------------------------------------------------------------------------
        public IBulkGeneralLoad<SsoManualGroups> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.InfoOnly, DataReturnType returnType = DataReturnType.None )
        {
            return new SsoManualGroupsBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the bulk for collection loading.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns>IBulkCollectionLoad</returns>
        //-------------------------------------------------------------------------
        public IBulkCollectionLoad CreateBulkForCollectionLoading( DataLoadingType loadingType = DataLoadingType.InfoOnly, DataReturnType returnType = DataReturnType.None )
        {
            return new SsoManualGroupsBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// SsoManualGroups Bulk Load Factory Class, manages loading cases
        /// </summary>
        /// <ingroup>BulkLoad</ingroup>
        /// <autogenerated>true</autogenerated>
        //-------------------------------------------------------------------------
        private sealed class SsoManualGroupsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad< SsoManualGroups>
        {
            //-------------------------------------------------------------------------
            /// <summary>
            /// Private variable to get SsoManualGroups collection instance
            /// </summary>
            //-------------------------------------------------------------------------
            private readonly SsoManualGroups _collection;
            //-------------------------------------------------------------------------
            /// <summary>
            /// SsoManualGroups Bulk Load Factory class constructor, initializes the Ssomanualgroup
            /// </summary>
            /// <param name="bulkLoadType">Type of bulk load factory</param>
            /// <param name="collection">SsoManualGroups instance on which bulk load will be performed</param>
            /// <param name="loadingType">DataLoadingType</param>
            /// <param name="returnType">DataReturnType</param>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            internal SsoManualGroupsBulkLoadFactory( BulkLoadType bulkLoadType, SsoManualGroups collection, DataLoadingType loadingType, DataReturnType returnType )
                : base ( bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualGroup,
                    collection.SelectionSettings, loadingType, returnType )
            {
                _collection = collection;
            }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Bulk load for SsoManualGroups
            /// </summary>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualGroup.PropertiesOwner,
                    false);
            }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Load For SsoManualGroups using Collection access
            /// </summary>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            public SsoManualGroups LoadToCollection()
            {
                SsoManualGroups collection = this.Repository.Factory.CreateSsoManualGroups(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualGroup.PropertiesOwner,
                    true);
                return collection;
            }
        }
    }
}
