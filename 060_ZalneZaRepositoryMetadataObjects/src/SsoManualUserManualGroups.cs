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
    /// Manual Groups Users Collection object. Represents a collection of <see cref="SsoManualUserManualGroup"/> objects.
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualUserManualGroups : DataCollectionBase< SsoManualUserManualGroup>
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
        /// <returns>SsoManualUserManualGroup</returns>
        //-------------------------------------------------------------------------
        internal static SsoManualUserManualGroup GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
        {
            if ( !ObjectId.IsNullOrEmpty( id ) )
            {
 SsoManualUserManualGroup ssomanualusermanualgroup;
                var repouser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
                if ( repository.Cache.GetObjectIfVisible( repouser, id, out ssomanualusermanualgroup, checkTypeConsistency ) )
                {
                    return ssomanualusermanualgroup;
                }
 SsoManualUserManualGroups ssomanualusermanualgroups = repository.Factory.CreateSsoManualUserManualGroups( null, true );
                if ( ssomanualusermanualgroups != null )
                {
                    ssomanualusermanualgroups.Init( id );
                    return ssomanualusermanualgroups.GetOnlyOne(); // causes data selection
                }
            }
 return null;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Prevents a default instance of the SsoManualUserManualGroups class from being created.
        /// </summary>
        /// <param name="parent">The parent.</param>
        //-------------------------------------------------------------------------
        protected internal SsoManualUserManualGroups( DataObjectBase parent )
            : base( parent )
        { }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the type of the object for the current collection.
        /// </summary>
        /// <returns>ObjectDescriptor</returns>
        //-------------------------------------------------------------------------
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoManualUserManualGroup;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        /// <returns>SsoManualUserManualGroup</returns>
        //-------------------------------------------------------------------------
        internal override SsoManualUserManualGroup CreateMember( ArrayList data, DataLoadingType loadingType )
        {
            var id = new ObjectId( data[ ObjectProperties.IdProperty.Index ].ToString() );
 SsoManualUserManualGroup ssomanualusermanualgroup = Repository.Factory.CreateSsoManualUserManualGroup( id );
            if ( ssomanualusermanualgroup != null && !ssomanualusermanualgroup.IsValid )
            {
                ssomanualusermanualgroup.InitObjectData( data, loadingType );
            }
 return ssomanualusermanualgroup;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds this instance.
        /// </summary>
        /// <returns>SsoManualUserManualGroup</returns>
        //-------------------------------------------------------------------------
        public SsoManualUserManualGroup Add()
        {
            return Add( ObjectId.NewId() );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>SsoManualUserManualGroup</returns>
        /// <exception cref="BI.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the SsoManualUserManualGroup collection is read only.</exception>
        //-------------------------------------------------------------------------
        public SsoManualUserManualGroup Add( ObjectId id )
        {
            SsoManualUserManualGroup result = null;
            if( !IsReadOnly )
            {
                SsoManualUserManualGroup sso_manual_user_manual_group = Repository.Factory.CreateSsoManualUserManualGroup( id );
                if( ( sso_manual_user_manual_group != null ) && ( !sso_manual_user_manual_group.IsValid ) )
                {
                    sso_manual_user_manual_group.InitNewObject();
                    if( ParentObject is SsoManualUser )
                    {
                        sso_manual_user_manual_group.SsoManualUser = (SsoManualUser) ParentObject;
                    }
                    if( ParentObject is SsoManualGroup )
                    {
                        sso_manual_user_manual_group.SsoManualGroup = (SsoManualGroup) ParentObject;
                    }
                    AddMemberToCollection( sso_manual_user_manual_group, true );
                    result = sso_manual_user_manual_group;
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
                SsoManualUserManualGroup ssomanualusermanualgroup = Repository.Factory.CreateSsoManualUserManualGroup( id );
                if ( ssomanualusermanualgroup != null && !ssomanualusermanualgroup.IsValid )
                {
                    ssomanualusermanualgroup.InitObjectData( notification );
                    AddMemberToCollection( ssomanualusermanualgroup, true );
                }
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Factory for creating sso manual user manual groups
        /// </summary>
        //-------------------------------------------------------------------------
        public sealed class SsoManualUserManualGroupsViewFactory : CollectionViewFactory< SsoManualUserManualGroups, SsoManualUserManualGroup>
        {
            //-------------------------------------------------------------------------
            /// <summary>
            /// Initializes a new instance of the SsoManualUserManualGroupsViewFactory class.
            /// </summary>
            /// <param name="collection">The collection.</param>
            //-------------------------------------------------------------------------
            internal SsoManualUserManualGroupsViewFactory( SsoManualUserManualGroups collection )
                : base( collection )
            { }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Creates the filtered view.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>SsoManualUserManualGroups</returns>
            /// <exception cref="ZalneZa.Common.Validation.ArgumentValidationException">filter.</exception>
            /// <exception cref="BI.Repository.Metadata.Exceptions.SelectionCollectionException">Thrown when the selection failed.</exception>
            //-------------------------------------------------------------------------
             public SsoManualUserManualGroups CreateFilteredView(SelectionFilter filter)
             {
                 ArgumentValidator.IsNotNull("filter", filter);
                 SsoManualUserManualGroups collection_to_filter = this.Collection.Repository.Factory.CreateSsoManualUserManualGroups(null, true);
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
        public SsoManualUserManualGroups.SsoManualUserManualGroupsViewFactory ViewFactory
        {
            get { return new SsoManualUserManualGroups.SsoManualUserManualGroupsViewFactory( this ); }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the bulk.
        /// </summary>
        /// <returns>SsoManualUserManualGroupBulk</returns>
        //-------------------------------------------------------------------------
        public SsoManualUserManualGroupBulk CreateBulk()
        {
            return new SsoManualUserManualGroupBulk( -1, null );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds the many.
        /// </summary>
        /// <param name="bulk">The bulk.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the SsoManualUserManualGroup collection is read only.</exception>
        //-------------------------------------------------------------------------
        public void AddMany( SsoManualUserManualGroupBulk bulk )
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
        public IBulkGeneralLoad<SsoManualUserManualGroups> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.InfoOnly, DataReturnType returnType = DataReturnType.None )
        {
            return new SsoManualUserManualGroupsBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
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
            return new SsoManualUserManualGroupsBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// SsoManualUserManualGroups Bulk Load Factory Class, manages loading cases
        /// </summary>
        /// <ingroup>BulkLoad</ingroup>
        /// <autogenerated>true</autogenerated>
        //-------------------------------------------------------------------------
        private sealed class SsoManualUserManualGroupsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad< SsoManualUserManualGroups>
        {
            //-------------------------------------------------------------------------
            /// <summary>
            /// Private variable to get SsoManualUserManualGroups collection instance
            /// </summary>
            //-------------------------------------------------------------------------
            private readonly SsoManualUserManualGroups _collection;
            //-------------------------------------------------------------------------
            /// <summary>
            /// SsoManualUserManualGroups Bulk Load Factory class constructor, initializes the Ssomanualusermanualgroup
            /// </summary>
            /// <param name="bulkLoadType">Type of bulk load factory</param>
            /// <param name="collection">SsoManualUserManualGroups instance on which bulk load will be performed</param>
            /// <param name="loadingType">DataLoadingType</param>
            /// <param name="returnType">DataReturnType</param>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            internal SsoManualUserManualGroupsBulkLoadFactory( BulkLoadType bulkLoadType, SsoManualUserManualGroups collection, DataLoadingType loadingType, DataReturnType returnType )
                : base ( bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualUserManualGroup,
                    collection.SelectionSettings, loadingType, returnType )
            {
                _collection = collection;
            }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Bulk load for SsoManualUserManualGroups
            /// </summary>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualUserManualGroup.PropertiesOwner,
                    false);
            }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Load For SsoManualUserManualGroups using Collection access
            /// </summary>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            public SsoManualUserManualGroups LoadToCollection()
            {
                SsoManualUserManualGroups collection = this.Repository.Factory.CreateSsoManualUserManualGroups(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualUserManualGroup.PropertiesOwner,
                    true);
                return collection;
            }
        }
    }
}
