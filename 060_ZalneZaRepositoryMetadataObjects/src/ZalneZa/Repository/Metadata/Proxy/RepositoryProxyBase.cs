namespace ZalneZa.Repository.Metadata.Proxy
{
    using System;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Security;
    using ZalneZa.Service.Common;
    using ZalneZa.Service.Common.Proxy;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;

    /// <summary>
    /// Base proxy class for the repository service contracts. 
    /// </summary>
    internal abstract class RepositoryProxyBase<TContract>
        : StateFullServiceProxy<TContract> where TContract : class, IApplicationStateFullContract
    {
        #region Private fields
        
        private bool _firstInitializationCompleted;
        private readonly object _syncRoot = new object();
        private bool _initialized;

        #endregion

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryProxyBase{TContract}" /> class.
        /// </summary>
        /// <param name="factory">The method to use to create the <see cref="IServiceFactory" /> for operations on multiple repository connections.</param>
        /// <param name="contractName">Name of the contract.</param>
        /// <param name="manager">The <see cref="RepositoryManager" /> instance this connection is created by.</param>
        protected RepositoryProxyBase(IServiceFactory factory, string contractName, RepositoryManager manager)
            : this(factory, contractName, manager, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryProxyBase{TContract}" /> class.
        /// </summary>
        /// <param name="factory">The method to use to create the <see cref="IServiceFactory" /> for operations on multiple repository connections.</param>
        /// <param name="contractName">Name of the contract.</param>
        /// <param name="manager">The <see cref="RepositoryManager" /> instance this connection is created by.</param>
        /// <param name="connectionDescriptor">The <see cref="RepositoryConnectionDescriptor"/> describing the repository.</param>
        protected RepositoryProxyBase(IServiceFactory factory, string contractName, 
                                      RepositoryManager manager, 
                                      RepositoryConnectionDescriptor connectionDescriptor)
            : base(factory, ApplicationRealm.Repository, contractName, false, true)
        {
            Manager = manager;
            ConnectionDescriptor = connectionDescriptor;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="RepositoryConnectionDescriptor"/>.
        /// </summary>
        public RepositoryConnectionDescriptor ConnectionDescriptor { get; private set; }

        /// <summary>
        /// Gets the <see cref="RepositoryManager"/> instance this connection is created by.
        /// </summary>
        public RepositoryManager Manager { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the proxy is able to recover the connection on some circumstances or not.
        /// <returns><c>true</c> if this instance's channel is recoverable; otherwise, <c>false</c>.</returns>
        /// </summary>
        protected override bool IsRecoverable
        {
            get { return true; }
        }
        #endregion

        #region Error detection

        /// <summary>
        /// This method is called when an error occures during the execution of an operation with the service contract.
        /// This method writes the error to the application log.
        /// </summary>
        /// <param name="type">Type which represents the error source</param>
        /// <param name="id">The id of error detail provided to identify a possible reason.</param>
        /// <param name="e">The exception that was risen during the operation.</param>
        /// <param name="format">Specifies the error message in call format.</param>
        /// <param name="args">An <see cref="T:System.Object[]"/> containing zero or more objects to format using the composite format string.</param>
        protected override void LogError(Type type, int id, Exception e, string format, params object[] args)
        {
            ApplicationContext.Log.Error(type, id, e, format, args);
        }

        protected override void LogInfo(Type type, int id, string format, params object[] args)
        {
            ApplicationContext.Log.Info(type, id, format, args);
        }

        protected override void LogDebug(Type type, int id, string format, params object[] args)
        {
            ApplicationContext.Log.Debug(type, id, format, args);
        }
        #endregion

        #region Life-cycle

        protected virtual void OnInitialize(TContract proxy)
        {
        }

        protected virtual void OnCleanup(TContract proxy)
        {
        }

        /// <summary>
        /// Invalidates the <see cref="Metadata.RepositoryManager"/>.
        /// </summary>
        protected virtual void OnRefresh()
        {
            Manager.Invalidate();
        }
    
        /// <summary>
        /// Invoked when proxy is already opened and reinitialized and it is ready for operation invocations.
        /// </summary>
        /// <param name="proxy">The inner proxy service.</param>
        protected sealed override void OnProxyOpened(TContract proxy)
        {
            // The flag is cleared first so that a failure during base or derived initialization
            // leaves OnProxyClosing without OnCleanup.
            _initialized = false;
            //first initialize the base
            base.OnProxyOpened(proxy);

            //then we initialize the derived
            OnInitialize(proxy);

            // The lock makes the first-open check and its update atomic when several opens race.
            lock(_syncRoot)
            {
                // Only reopenings after the first successful initialization invalidate the
                // manager, so the first open does not discard caches that were just built.
                if(_firstInitializationCompleted)
                {
                    // note: here we refresh the manager instance, since the service seems to be recovered and we have no need for manager to work on cached information.
                    // Such action is beneficial especially in situation that service was disconnected, but although meta cache were preserved, they may be out of date.
                    OnRefresh();
                }
                _firstInitializationCompleted = true;
            }

            _initialized = true;
        }

        /// <summary>
        /// Invoked before a proxy closes abandons its connection.
        /// </summary>
        /// <param name="proxy">The inner proxy service.</param>
        protected sealed override void OnProxyClosing(TContract proxy)
        {
            // OnCleanup runs only when OnProxyOpened completed, which pairs every cleanup with a
            // successful initialization.
            if(_initialized)
            {
                OnCleanup(proxy);
                _initialized = false;
            }

            // Derived cleanup runs before the base closes, mirroring the base-first order used
            // when opening.
            base.OnProxyClosing(proxy);
        }

        #endregion
    }
}
