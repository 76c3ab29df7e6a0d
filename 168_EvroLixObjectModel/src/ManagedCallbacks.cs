/*
 * Lets host code supply list calculation results and database connection bridges through events.
 * Each internal Do method builds an event argument, raises the matching event, and returns
 * whatever a handler stored in the argument's Reader or Bridge. It returns null when no handler is
 * attached or none sets the value. All subscribers of one event receive the same argument object,
 * so a later handler can overwrite an earlier one's result.
 */
namespace EvroLix.ObjectModel
{
    #region Using Directives

    using System;
    using EltaNor.Common;
    using EltaNor.DatabaseInterfaces;
    using EltaNor.DatabaseObjectModel;
    using Torvodex.Olap.ObjectModel;
    using QuaneRa.Executor;
    using QuaneRa.Executor.ListObjectModel;
    #endregion

    public class ManagedCallbacks
    {
        #region Internal and protected Methods

        /// <summary>
        /// Only code in this assembly can create an instance.
        /// </summary>
        internal ManagedCallbacks()
        {
        }

        #region Callback for Calculation

        /// <summary>
        /// The argument is built even with no subscriber, in which case its unset Reader, null, is
        /// returned.
        /// </summary>
        internal IMemberDataReader DoCalculateClientList(ListModel listModel, CalculationParameters parameters, IContextObject context)
        {
            CalculateListEventArgs e = new CalculateListEventArgs(listModel, parameters, context);

            if (this.CalculateClientList != null)
            {
                this.CalculateClientList(this, e);
            }

            return e.Reader;
        }

        /// <summary>
        /// Same flow as DoCalculateClientList, raised on the relational list event.
        /// </summary>
        internal IMemberDataReader DoCalculateRelationalList(ListModel listModel, CalculationParameters parameters, IContextObject context)
        {
            CalculateListEventArgs e = new CalculateListEventArgs(listModel, parameters, context);

            if (this.CalculateRelationalList != null)
            {
                this.CalculateRelationalList(this, e);
            }

            return e.Reader;
        }

        #endregion

        #region Callback for DB-Connection

        /// <summary>
        /// Unlike the calculation callbacks, no argument is created when nothing is subscribed.
        /// </summary>
        internal IDatabaseConnectionBridge DoBridgeConnection(IDatabaseAlias alias)
        {
            if (this.BridgeConnection != null)
            {
                BridgeConnectionEventArgs e = new BridgeConnectionEventArgs(alias);
                this.BridgeConnection(this, e);
                return e.Bridge;
            }

            return null;
        }

        #endregion

        #endregion

        #region Public Events

        public event EventHandler<CalculateListEventArgs> CalculateClientList;
        public event EventHandler<CalculateListEventArgs> CalculateRelationalList;

        public event EventHandler<BridgeConnectionEventArgs> BridgeConnection;

        #endregion
    }

    #region Event Argumenst

    /// <summary>
    /// Event Argument for Calculation Callbacks
    /// </summary>
    public class CalculateListEventArgs : EventArgs
    {
        private ListModel listModel;
        private CalculationParameters parameters;
        private IContextObject context;
        private IMemberDataReader reader;

        #region Internal Methods

        /// <summary>
        /// Internal, so handlers receive these arguments but cannot create them; model, parameters
        /// and context are fixed here and exposed read-only.
        /// </summary>
        internal CalculateListEventArgs(ListModel _listModel, CalculationParameters _parameters, IContextObject _context)
        {
            this.listModel = _listModel;
            this.parameters = _parameters;
            this.context = _context;
        }

        #endregion

        #region Public Properties

        public ListModel Model
        {
            get
            {
                return listModel;
            }
        }

        public CalculationParameters Parameters
        {
            get
            {
                return parameters;
            }
        }

        public IContextObject Context
        {
            get
            {
                return context;
            }
        }

        /// <summary>
        /// The only writable member: a handler sets the reader that the raising Do method returns.
        /// </summary>
        public IMemberDataReader Reader
        {
            get
            {
                return reader;
            }
            set
            {
                this.reader = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Event Argument for DatabaseConnection Callbacks
    /// </summary>
    public class BridgeConnectionEventArgs : EventArgs
    {
        private IDatabaseAlias alias;
        private IDatabaseConnectionBridge bridge;

        #region Internal Methods

        /// <summary>
        /// Only the alias is given; Bridge stays null until a handler sets it.
        /// </summary>
        internal BridgeConnectionEventArgs(IDatabaseAlias _alias)
        {
            this.alias = _alias;
        }

        #endregion

        #region Public Properties

        public IDatabaseAlias DatabaseAlias
        {
            get
            {
                return alias;
            }
        }

        /// <summary>
        /// DoBridgeConnection reads this back after all handlers have run.
        /// </summary>
        public IDatabaseConnectionBridge Bridge
        {
            get
            {
                return bridge;
            }
            set
            {
                this.bridge = value;
            }
        }

        #endregion
    }
    #endregion
}
