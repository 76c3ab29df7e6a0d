/*
 * The top-level manager of repositories. It reports the database version, the registrations and
 * the installed SSO providers. It hands out and unloads repositories per registration and manages
 * infrastructure contracts. It also raises events for object operations and for repository
 * closing.
 */
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Service.Common;
using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata
{
    public interface IRepositoryManager: ITypedServiceProvider
    {
        DatabaseVersion DatabaseVersion { get; }

        IRepositoryRegistrations Registrations { get; }

        IEnumerable<AuthenticationSystem> InstalledSsoProviders { get; }

        IRepository GetRepository(IRepositoryRegistration registration);

        /// <summary>
        /// This overload also takes an action that receives the IRepository.
        /// </summary>
        IRepository GetRepository(IRepositoryRegistration registration, Action<IRepository> initializeAction);

        void UnloadAllRepositories();

        /// <summary>
        /// The force flag defaults to false, so callers must opt in to a forced unload.
        /// </summary>
        void UnloadRepository(IRepositoryRegistration registration, bool force = false);

        InfrastructureContracts CreateInfrastructureContracts();

        void RegisterInfrastructureContracts(object repositoryChange);

        /// <summary>
        /// The registrator is called with a Type and a string for each contract, where the other
        /// overload takes a repository-change object instead.
        /// </summary>
        void RegisterInfrastructureContracts(Action<Type, string> registrator);

        void Close();

        /// <summary>
        /// The object events use three argument types: operation args for updates, check-outs,
        /// deletes, adds and similar changes; state args for check-ins and undo check-outs; and
        /// plain object args for refresh.
        /// </summary>
        event EventHandler<DataObjectOperationEventArgs> ObjectUpdated;

        event EventHandler<DataObjectOperationEventArgs> ObjectCheckedout;

        event EventHandler<DataObjectStateEventArgs> ObjectCheckedin;

        event EventHandler<DataObjectStateEventArgs> ObjectUndoCheckout;

        event EventHandler<DataObjectOperationEventArgs> ObjectDeleted;

        event EventHandler<DataObjectOperationEventArgs> ObjectUndeleted;

        event EventHandler<DataObjectEventArgs> ObjectRefreshed;

        event EventHandler<DataObjectOperationEventArgs> ObjectInitialized;

        event EventHandler<DataObjectOperationEventArgs> ObjectAdded;

        event EventHandler<DataObjectOperationEventArgs> ObjectDataChanged;

        event EventHandler<DataObjectOperationEventArgs> ObjectTerminating;

        event EventHandler<RepositoryClosedEventArgs> RepositoryClosed;
    }
}
