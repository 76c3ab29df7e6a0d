using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Defines the interface for a repository core to initialize a repository database.
    /// </summary>
    public interface IRepositoryInitializer : ITypedServiceProvider
    {
        /// <summary>
        /// Gets a value indicating whether the repository instance has already been successfully initialized.
        /// </summary>
        bool IsInitialized
        {
            // True only after a successful initialization, so a failed attempt leaves this false
            // and callers can retry or report it.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has already been destroyed.
        /// </summary>
        bool IsDestroyed
        {
            // Once true, the instance stays unusable; Destroy is not expected to be undone by a
            // later initialization.
            get;
        }

        /// <summary>
        /// Destroys this instance of the <see cref="T:ZalneZa.Repository.Core.RepositoryBase"/> class.
        /// </summary>
        void Destroy();

        /// <summary>
        /// Validates the specified <see cref="T:ZalneZa.Repository.Contracts.DataContracts.RepositoryConnectionDescriptor"/> to ensure the consistency of the 
        /// <see cref="T:ZalneZa.Repository.Core.RepositoryAccess"/> class. 
        /// </summary>
        /// <param name="descriptor">The <see cref="RepositoryConnectionDescriptor"/> object.</param>
        /// <returns>The authentication for the default user.</returns>
        UserAuthentication Validate(RepositoryConnectionDescriptor descriptor);

        /// <summary>
        /// Removes the new given user from the Supreme Administrator group.
        /// </summary>
        /// <param name="userAuthentication">The <see cref="T:ZalneZa.Repository.Contracts.DataContracts.UserAuthentication"/> to use.</param>
        /// <returns>The result containing errors and changed objects.</returns>
        List<OperationResult> RemoveUserFromSupremeAdministrators(UserAuthentication userAuthentication);

        /// <summary>
        /// Writes all single sign-on objects that are assigned to the <c>WithUser</c> to the current repository configuration.
        /// </summary>
        /// <param name="withUser">The user to transfer the SSO objects assigned to.</param>
        void TransferSsoObjects(UserDescriptor withUser);

        /// <summary>
        /// Gets or sets a callback method to access when an object has changed inside the repository.
        /// </summary>
        Action<ObjectId> ObjectChangedCallback
        {
            // Receives the ObjectId of each changed object; a null value means no callback is
            // invoked on changes.
            get; set;
        }
    }
}
