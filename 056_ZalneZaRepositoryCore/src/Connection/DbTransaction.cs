/*
 * Keeps repository transactions in a concurrent dictionary keyed by a newly generated ObjectId,
 * each entry pairing a main connector transaction with an optional SSO connector transaction.
 * BeginTransaction opens both, stores the pair and writes the id into
 * RepositoryUserContext.TransactionId, which CurrentTransaction reads back. Commit and rollback
 * remove the entry first, act on the main transaction and then the SSO one, and finally clear the
 * ambient id. Init has to be called to subscribe to connector events, so that entries whose
 * transaction ended on the connector are dropped.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Reflection;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Connector;
using IDbTransaction = ZalneZa.Repository.Connector.IDbTransaction;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core.Connection
{
    internal class DbTransaction : ITransactionProvider
    {
        private static readonly ILogger Logger = ZalneZa.Log.Logger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private readonly RepositoryBase _repository;
        /// <summary>
        /// Keyed by the id that BeginTransaction returns. Both public callers and the connector
        /// event handlers added in Init change this map.
        /// </summary>
        private readonly ConcurrentDictionary<ObjectId, TransactionData> _transactions = new ConcurrentDictionary<ObjectId, TransactionData>();

        internal DbTransaction(RepositoryBase repository)
        {
            ArgumentValidator.IsNotNull("repository", repository);
            _repository = repository;
            // The wrapper keeps a reference to this instance and resolves the current transaction
            // on every read, so it also sees transactions begun later.
            SsoTransactionProvider = new SsoTransactionWrapper(this);
        }

        internal void Init()
        {
            // Each handler finds entries by their connector transaction object. Until Init runs,
            // entries leave the map only through commit or rollback.
            _repository.Connector.TransactionCommited += (s, e) => this.RemoveTransaction(e.Transaction);
            _repository.Connector.TransactionFailed += (s, e) => this.RemoveTransaction(e.Transaction);
            _repository.Connector.TransactionRollbacked += (s, e) => this.RemoveTransaction(e.Transaction);
        }

        public ITransactionProvider SsoTransactionProvider { get; private set; }

        /// <summary>
        /// Returns only the main connector transaction. It is null when there is no ambient id or
        /// the id is not registered.
        /// </summary>
        IDbTransaction ITransactionProvider.CurrentTransaction
        {
            get { return CurrentTransaction == null ? null : CurrentTransaction.Transaction; }
        }

        public TransactionData CurrentTransaction
        {
            get { return this[RepositoryUserContext.TransactionId]; }
        }

        public ObjectId BeginTransaction(UserDescriptor user, params ObjectDescriptor[] objectTypes)
        {
            ArgumentValidator.IsNotNull("user", user);
            _repository.EnsureNotInTransaction();

            // A null or empty objectTypes leaves this null, which selects the parameterless
            // BeginTransaction overloads below. Two descriptors give a two-element array of their
            // MetadataType values, and both connectors receive that array.
            var preclaimObjectNames = objectTypes != null && objectTypes.Length > 0
                ? objectTypes.Select(item => item.MetadataType).ToArray()
                : null;

            var result = ObjectId.NewId();
            IDbTransaction transaction;
            IDbTransaction ssoTransaction = null;
            if (preclaimObjectNames != null)
            {
                transaction = _repository.Connector.BeginTransaction(preclaimObjectNames);
                // An SSO transaction is opened only when the repository has an SSO link. Otherwise
                // it stays null, and commit and rollback skip it.
                ssoTransaction = _repository.HasSsoLink()
                                     ? _repository.SsoConnector.BeginTransaction(preclaimObjectNames)
                                     : null;
            }
            else
            {
                transaction = _repository.Connector.BeginTransaction();
                ssoTransaction = _repository.HasSsoLink()
                                     ? _repository.SsoConnector.BeginTransaction()
                                     : null;
            }

            var transData = new TransactionData(transaction, ssoTransaction, preclaimObjectNames, result, user);

            _transactions.TryAdd(result, transData);

            // Makes the new entry the one that CurrentTransaction resolves for this user context.
            RepositoryUserContext.TransactionId = result;
            return result;
        }

        public void CommitTransaction(ObjectId transaction)
        {
            ArgumentValidator.IsNotNullOrEmpty("transaction", transaction);

            TransactionData transData;
            // The entry is removed before committing. A second commit with the same id therefore
            // throws, and the entry is gone even if the connector commit fails.
            if (!_transactions.TryRemove(transaction, out transData))
            {
                throw new WrongUserTransactionException(GetType(), "Cannot commit transaction, because it was not started yet for user {0}.",
                                                        RepositoryUserContext.UserDescriptor);
            }

            // The ambient id is set while the connectors commit and cleared in finally, whatever
            // the outcome.
            RepositoryUserContext.TransactionId = transaction;
            try
            {
                // If the main commit throws, the SSO commit is not attempted.
                transData.Transaction.CommitTransaction();
                if (transData.SsoTransaction != null)
                {
                    transData.SsoTransaction.CommitTransaction();
                }
            }
            finally
            {
                RepositoryUserContext.TransactionId = null;
            }

            // Measured from the entry's StartTime, and logged only when both commits return
            // normally.
            Logger.Debug(2206, "The transaction did last: {0}ms.", (DateTime.Now - transData.StartTime).TotalMilliseconds);
        }

        public void RollbackTransaction(ObjectId transaction)
        {
            ArgumentValidator.IsNotNullOrEmpty("transaction", transaction);

            TransactionData transData;
            if (!_transactions.TryRemove(transaction, out transData))
            {
                throw new WrongUserTransactionException(GetType(), "Cannot rollback transaction, because it was not started yet for user {0}.", RepositoryUserContext.UserDescriptor);
            }

            RepositoryUserContext.TransactionId = transaction;
            try
            {
                transData.Transaction.RollbackTransaction();
                if (transData.SsoTransaction != null)
                {
                    transData.SsoTransaction.RollbackTransaction();
                }
            }
            finally
            {
                RepositoryUserContext.TransactionId = null;
            }

            Logger.Debug(2206, "The transaction did last: {0}ms.", (DateTime.Now - transData.StartTime).TotalMilliseconds);
        }

        public void RollbackAllTransactions()
        {
            // Iterates a snapshot because RollbackTransaction removes entries. A failing rollback
            // is logged, and the loop goes on with the remaining transactions.
            foreach (var transData in _transactions.Values.ToList())
            {
                try
                {
                    RollbackTransaction(transData.TransactionId);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failed to rollback transaction with id {0} that belongs to user {1}", transData.TransactionId, transData.User);
                }
            }
        }

        public TransactionData this[ObjectId transaction]
        {
            get
            {
                // A null id is answered here rather than passed to TryGetValue, which throws on a
                // null key.
                if (transaction == null)
                {
                    return null;
                }

                TransactionData result;
                return _transactions.TryGetValue(transaction, out result) ? result : null;
            }
        }

        /// <summary>
        /// Returns true only when the id is registered, has a preclaim list, and objectName's
        /// MetadataType matches none of its non-null names. For example, with preclaims {"A","B"},
        /// "C" gives true and "A" gives false, and a transaction begun without object types gives
        /// false.
        /// </summary>
        public bool InTransactionAndNotInPreClaimObjectList(ObjectId transaction, ObjectDescriptor objectName)
        {
            TransactionData transData;
            if (transaction == null || !_transactions.TryGetValue(transaction, out transData))
            {
                return false;
            }

            if (transData != null && transData.PreclaimedObjectNames != null)
            {
                return transData.PreclaimedObjectNames.Where(t => t != null).All(t => t != objectName.MetadataType);
            }

            return false;
        }

        private void RemoveTransaction(IDbTransaction transaction)
        {
            TransactionData removeTransaction;
            // Works on a snapshot and compares by reference, removing every entry that holds this
            // connector transaction.
            foreach (var pair in _transactions.ToList())
            {
                if (pair.Value.Transaction == transaction)
                {
                    _transactions.TryRemove(pair.Key, out removeTransaction);
                }
            }
        }

        /// <summary>
        /// Holds one begun transaction. It cannot be changed after construction.
        /// </summary>
        internal class TransactionData
        {
            public TransactionData(IDbTransaction transaction, IDbTransaction ssoTransaction, string[] preclaimedObjectNames, ObjectId transactionId, UserDescriptor user)
            {
                this.Transaction = transaction;
                this.SsoTransaction = ssoTransaction;
                this.PreclaimedObjectNames = preclaimedObjectNames;
                this.TransactionId = transactionId;
                this.User = user;

                // Local clock time, used only for the duration logged at commit or rollback.
                this.StartTime = DateTime.Now;
            }

            public DateTime StartTime { get; private set; }

            public IDbTransaction Transaction { get; private set; }

            public IDbTransaction SsoTransaction { get; private set; }

            /// <summary>
            /// Null when BeginTransaction received no object types.
            /// </summary>
            public string[] PreclaimedObjectNames { get; private set; }

            public ObjectId TransactionId { get; private set; }

            public UserDescriptor User { get; private set; }
        }

        /// <summary>
        /// Presents the SSO half of the current transaction as a separate ITransactionProvider.
        /// </summary>
        private class SsoTransactionWrapper : ITransactionProvider
        {
            private readonly DbTransaction _transaction;

            public SsoTransactionWrapper(DbTransaction transaction)
            {
                _transaction = transaction;
            }

            public IDbTransaction CurrentTransaction
            {
                get 
                { 
                    // Delegates to the outer CurrentTransaction on each read, so it follows the
                    // ambient id. It yields null when there is no current transaction or the
                    // current transaction has no SSO part.
                    var currentTransaction = _transaction.CurrentTransaction;
                    if (currentTransaction != null)
                    {
                        return currentTransaction.SsoTransaction;
                    }
                    return null;
                }
            }
        }
    }
}
