/*
 * Two internal classes implement the repository service interfaces by forwarding calls through
 * RepositoryProxyBase. Each constructor hands the factory, a fixed service name string and the
 * RepositoryManager to the base class. Each interface method wraps its call in a lambda and passes
 * it to ExecuteMethod when a result is returned, or to ExecuteVoidMethod when none is. The lambda
 * receives a proxy typed as the same interface, so the base class chooses the object the call
 * actually reaches. No state is kept here beyond what the base class holds.
 */
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Service.Common.Proxy;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Proxy
{
    using ZalneZa.Log;
    using ZalneZa.Service.Common;

    /// <summary>
    /// Forwards the administrative interface and uses the "RepositoryRegistryAdmin" name, which is
    /// kept apart from the "RepositoryRegistry" name used by RepositoryServiceProxy below.
    /// </summary>
    internal class RepositoryServiceAdminProxy : RepositoryProxyBase<IRepositoryServiceAdmin>, IRepositoryServiceAdmin 
        
    {
        //--------------------------------------------------------------
                                
        #region Constructor        
                                
        public RepositoryServiceAdminProxy( IServiceFactory factory, RepositoryManager repositoryManager ) : base( factory, "RepositoryRegistryAdmin", repositoryManager )
        {
        }

        #endregion
    
        //--------------------------------------------------------------
                                
        #region IRepositoryServiceAdmin Members

        public RepositoryRegistrationAdminInfo GetRegistration( ObjectId id )
        {
            // The id is captured by the closure, so the real call happens only when ExecuteMethod
            // invokes the delegate. Whatever the proxy returns or throws passes back through the
            // base class.
            return ExecuteMethod( proxy => proxy.GetRegistration( id ) );
        }


        /// <summary>
        /// The caller's descriptor and the registration info are forwarded unchanged. The result
        /// comes from the proxy call, so it may differ from the adminInfo that was passed in.
        /// </summary>
        public RepositoryRegistrationAdminInfo AddRegistration( UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo )
        {
            return ExecuteMethod( proxy => proxy.AddRegistration( descriptor, adminInfo ) );
        }

        /// <summary>
        /// The arguments value is passed straight through and is never inspected here.
        /// </summary>
        public RepositoryRegistrationAdminInfo UpdateRegistration( UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo, RepositoryRegistrationSaveArguments arguments )
        {
            return ExecuteMethod( proxy => proxy.UpdateRegistration( descriptor, adminInfo, arguments ) );
        }

        public bool RemoveRegistration( UserDescriptor descriptor, ObjectId registrationId )
        {
            // The bool comes from the proxy call, and no check of registrationId is made before
            // forwarding it.
            return ExecuteMethod( proxy => proxy.RemoveRegistration( descriptor, registrationId ) );
        }


        public void UpdateRepositorySchema( ObjectId id )
        {
            // This overload takes only an id. The next one also carries an AuthenticationContext,
            // and both go through ExecuteVoidMethod with no return value.
            ExecuteVoidMethod( proxy => proxy.UpdateRepositorySchema( id ) );
        }

        public void UpdateRepositorySchemaWithSimpleAuthentication( ObjectId id, AuthenticationContext authentication )
        {
            ExecuteVoidMethod( proxy => proxy.UpdateRepositorySchemaWithSimpleAuthentication( id, authentication ) );
        }

        public void CreateRepositorySchema( UserDescriptor descriptor, ObjectId id, CreateDatabaseDescriptor createDescriptor )
        {
            // Takes a registration id together with a create descriptor, while
            // CreateRepositorySchemaEx takes only the descriptor.
            ExecuteVoidMethod( proxy => proxy.CreateRepositorySchema( descriptor, id, createDescriptor ) );
        }

        public void CreateRepositorySchemaEx( UserDescriptor descriptor, CreateDatabaseDescriptor createDatabaseDescriptor )
        {
            ExecuteVoidMethod( proxy => proxy.CreateRepositorySchemaEx( descriptor, createDatabaseDescriptor ) );
        }

        public void DeleteRepositorySchema( UserDescriptor descriptor, ObjectId id, DropDatabaseDescriptor dropDescriptor )
        {
            // Pairs with DropRepositorySchema below, which omits the id. Both forward their
            // DropDatabaseDescriptor unchanged.
            ExecuteVoidMethod( proxy => proxy.DeleteRepositorySchema( descriptor, id, dropDescriptor ) );
        }

        public void DropRepositorySchema( UserDescriptor descriptor, DropDatabaseDescriptor dropDescriptor )
        {
            ExecuteVoidMethod( proxy => proxy.DropRepositorySchema( descriptor, dropDescriptor ) );
        }


        public RepositorySchemaStatusDescriptor GetDatabaseSchemaStatus( UserDescriptor descriptor, ObjectId id )
        {
            return ExecuteMethod( proxy => proxy.GetDatabaseSchemaStatus( descriptor, id ) );
        }

        public RepositorySchemaStatusDescriptor GetDatabaseSchemaStatusFromConnection( ConnectionStringPacket connection )
        {
            // Works from a ConnectionStringPacket rather than a registration id, like
            // TryConnection and the mode methods further down.
            return ExecuteMethod( proxy => proxy.GetDatabaseSchemaStatusFromConnection( connection ) );
        }

        public List<AuthenticationSystem> GetInstalledSsoProviders( UserDescriptor descriptor )
        {
            // The list is returned as the proxy produces it, with no copy or filtering made here.
            return ExecuteMethod( proxy => proxy.GetInstalledSsoProviders( descriptor ) );
        }

        public void ApplyUserManagementLink( ObjectId repositoryId )
        {
            ExecuteVoidMethod( proxy => proxy.ApplyUserManagementLink( repositoryId ) );
        }

        public void ResetUserManagementLink( ObjectId repositoryId, ObjectId providerId, string userName, ZalneZa.Common.Utils.SecuredString password )
        {
            // The SecuredString password is captured by the lambda and handed to the proxy as is.
            ExecuteVoidMethod( proxy => proxy.ResetUserManagementLink( repositoryId, providerId, userName, password ) );
        }

        #endregion

        public void UpdateRepositoryDescriptor( RepositoryDescriptor descriptor )
        {
            // Declared outside the interface region but forwarded in the same way.
            ExecuteVoidMethod( proxy => proxy.UpdateRepositoryDescriptor( descriptor ) );
        }

        public bool TryConnection( ConnectionStringPacket connection )
        {
            return ExecuteMethod( proxy => proxy.TryConnection( connection ) );
        }

        public RepositoryMode GetRepositoryMode( ConnectionStringPacket connection )
        {
            return ExecuteMethod( proxy => proxy.GetRepositoryMode( connection ) );
        }

        public bool SetRepositoryMode( ConnectionStringPacket connection, RepositoryMode mode )
        {
            // Forwards both the connection and the requested mode, and returns the proxy's bool
            // unchanged.
            return ExecuteMethod( proxy => proxy.SetRepositoryMode( connection, mode ) );
        }

        public CompatibilityErrorType GetCompatibilityError( ConnectionStringPacket connection )
        {
            // Returns the proxy's CompatibilityErrorType value without mapping it.
            return ExecuteMethod( proxy => proxy.GetCompatibilityError( connection ) );
        }
    }

    /// <summary>
    /// Read-side counterpart that exposes two query methods through the "RepositoryRegistry"
    /// service name.
    /// </summary>
    internal class RepositoryServiceProxy : RepositoryProxyBase<IRepositoryService>, IRepositoryService
    {
        //--------------------------------------------------------------
                                
        #region Constructor        
                                
        public RepositoryServiceProxy( IServiceFactory factory, RepositoryManager repositoryManager) : base( factory, "RepositoryRegistry", repositoryManager )
        {
            
        }

        #endregion
    
        //--------------------------------------------------------------
                                
        #region IRepositoryService Members

        public RepositoryDescriptor GetRepositoryDescriptor()
        {
            return ExecuteMethod( proxy => proxy.GetRepositoryDescriptor() );
        }

        public List<RepositoryRegistrationAdminInfo> GetRepositories()
        {
            // Returns the same RepositoryRegistrationAdminInfo type that the admin proxy's
            // GetRegistration yields, but as a list.
            return ExecuteMethod( proxy => proxy.GetRepositories() );
        }

        #endregion
    }
}
