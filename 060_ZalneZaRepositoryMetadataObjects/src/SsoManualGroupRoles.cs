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
    /// Manual Groups Roles Collection object. Represents a collection of <see cref="SsoManualGroupRole"/> objects.
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualGroupRoles : DataCollectionBase< SsoManualGroupRole>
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
        /// <returns>SsoManualGroupRole</returns>
        //-------------------------------------------------------------------------
        internal static SsoManualGroupRole GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
        {
            if ( !ObjectId.IsNullOrEmpty( id ) )
            {
 SsoManualGroupRole ssomanualgrouprole;
                var repouser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
                if ( repository.Cache.GetObjectIfVisible( repouser, id, out ssomanualgrouprole, checkTypeConsistency ) )
                {
                    return ssomanualgrouprole;
                }
 SsoManualGroupRoles ssomanualgrouproles = repository.Factory.CreateSsoManualGroupRoles( null, true );
                if ( ssomanualgrouproles != null )
                {
                    ssomanualgrouproles.Init( id );
                    return ssomanualgrouproles.GetOnlyOne(); // causes data selection
                }
            }
 return null;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Prevents a default instance of the SsoManualGroupRoles class from being created.
        /// </summary>
        /// <param name="parent">The parent.</param>
        //-------------------------------------------------------------------------
        protected internal SsoManualGroupRoles( DataObjectBase parent )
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
            return ObjectDescriptors.SsoManualGroupRole;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        /// <returns>SsoManualGroupRole</returns>
        //-------------------------------------------------------------------------
        internal override SsoManualGroupRole CreateMember( ArrayList data, DataLoadingType loadingType )
        {
            var id = new ObjectId( data[ ObjectProperties.IdProperty.Index ].ToString() );
 SsoManualGroupRole ssomanualgrouprole = Repository.Factory.CreateSsoManualGroupRole( id );
            if ( ssomanualgrouprole != null && !ssomanualgrouprole.IsValid )
            {
                ssomanualgrouprole.InitObjectData( data, loadingType );
            }
 return ssomanualgrouprole;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds this instance.
        /// </summary>
        /// <returns>SsoManualGroupRole</returns>
        //-------------------------------------------------------------------------
        public SsoManualGroupRole Add()
        {
            return Add( ObjectId.NewId() );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>SsoManualGroupRole</returns>
        /// <exception cref="BI.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the SsoManualGroupRole collection is read only.</exception>
        //-------------------------------------------------------------------------
        public SsoManualGroupRole Add( ObjectId id )
        {
            SsoManualGroupRole result = null;
            if( !IsReadOnly )
            {
                SsoManualGroupRole sso_manual_group_role = Repository.Factory.CreateSsoManualGroupRole( id );
                if( ( sso_manual_group_role != null ) && ( !sso_manual_group_role.IsValid ) )
                {
                    sso_manual_group_role.InitNewObject();
                    if( ParentObject is SsoManualGroup )
                    {
                        sso_manual_group_role.SsoManualGroup = (SsoManualGroup) ParentObject;
                    }
                    if( ParentObject is SsoRole )
                    {
                        sso_manual_group_role.SsoRole = (SsoRole) ParentObject;
                    }
                    AddMemberToCollection( sso_manual_group_role, true );
                    result = sso_manual_group_role;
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
                SsoManualGroupRole ssomanualgrouprole = Repository.Factory.CreateSsoManualGroupRole( id );
                if ( ssomanualgrouprole != null && !ssomanualgrouprole.IsValid )
                {
                    ssomanualgrouprole.InitObjectData( notification );
                    AddMemberToCollection( ssomanualgrouprole, true );
                }
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Factory for creating sso manual group roles
        /// </summary>
        //-------------------------------------------------------------------------
        public sealed class SsoManualGroupRolesViewFactory : CollectionViewFactory< SsoManualGroupRoles, SsoManualGroupRole>
        {
            //-------------------------------------------------------------------------
            /// <summary>
            /// Initializes a new instance of the SsoManualGroupRolesViewFactory class.
            /// </summary>
            /// <param name="collection">The collection.</param>
            //-------------------------------------------------------------------------
            internal SsoManualGroupRolesViewFactory( SsoManualGroupRoles collection )
                : base( collection )
            { }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Creates the filtered view.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>SsoManualGroupRoles</returns>
            /// <exception cref="ZalneZa.Common.Validation.ArgumentValidationException">filter.</exception>
            /// <exception cref="BI.Repository.Metadata.Exceptions.SelectionCollectionException">Thrown when the selection failed.</exception>
            //-------------------------------------------------------------------------
             public SsoManualGroupRoles CreateFilteredView(SelectionFilter filter)
             {
                 ArgumentValidator.IsNotNull("filter", filter);
                 SsoManualGroupRoles collection_to_filter = this.Collection.Repository.Factory.CreateSsoManualGroupRoles(null, true);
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
        public SsoManualGroupRoles.SsoManualGroupRolesViewFactory ViewFactory
        {
            get { return new SsoManualGroupRoles.SsoManualGroupRolesViewFactory( this ); }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the bulk.
        /// </summary>
        /// <returns>SsoManualGroupRoleBulk</returns>
        //-------------------------------------------------------------------------
        public SsoManualGroupRoleBulk CreateBulk()
        {
            return new SsoManualGroupRoleBulk( -1, null );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Adds the many.
        /// </summary>
        /// <param name="bulk">The bulk.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the SsoManualGroupRole collection is read only.</exception>
        //-------------------------------------------------------------------------
        public void AddMany( SsoManualGroupRoleBulk bulk )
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
        public IBulkGeneralLoad<SsoManualGroupRoles> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.InfoOnly, DataReturnType returnType = DataReturnType.None )
        {
            return new SsoManualGroupRolesBulkLoadFactory( BulkLoadType.General, this, loadingType, returnType );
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
            return new SsoManualGroupRolesBulkLoadFactory( BulkLoadType.ForLoading, this, loadingType, returnType );
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// SsoManualGroupRoles Bulk Load Factory Class, manages loading cases
        /// </summary>
        /// <ingroup>BulkLoad</ingroup>
        /// <autogenerated>true</autogenerated>
        //-------------------------------------------------------------------------
        private sealed class SsoManualGroupRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad< SsoManualGroupRoles>
        {
            //-------------------------------------------------------------------------
            /// <summary>
            /// Private variable to get SsoManualGroupRoles collection instance
            /// </summary>
            //-------------------------------------------------------------------------
            private readonly SsoManualGroupRoles _collection;
            //-------------------------------------------------------------------------
            /// <summary>
            /// SsoManualGroupRoles Bulk Load Factory class constructor, initializes the Ssomanualgrouprole
            /// </summary>
            /// <param name="bulkLoadType">Type of bulk load factory</param>
            /// <param name="collection">SsoManualGroupRoles instance on which bulk load will be performed</param>
            /// <param name="loadingType">DataLoadingType</param>
            /// <param name="returnType">DataReturnType</param>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            internal SsoManualGroupRolesBulkLoadFactory( BulkLoadType bulkLoadType, SsoManualGroupRoles collection, DataLoadingType loadingType, DataReturnType returnType )
                : base ( bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualGroupRole,
                    collection.SelectionSettings, loadingType, returnType )
            {
                _collection = collection;
            }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Bulk load for SsoManualGroupRoles
            /// </summary>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualGroupRole.PropertiesOwner,
                    false);
            }
            //-------------------------------------------------------------------------
            /// <summary>
            /// Load For SsoManualGroupRoles using Collection access
            /// </summary>
            /// <autogenerated>true</autogenerated>
            /// <ingroup>BulkLoad</ingroup>
            //-------------------------------------------------------------------------
            public SsoManualGroupRoles LoadToCollection()
            {
                SsoManualGroupRoles collection = this.Repository.Factory.CreateSsoManualGroupRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualGroupRole.PropertiesOwner,
                    true);
                return collection;
            }
        }
    }
}
