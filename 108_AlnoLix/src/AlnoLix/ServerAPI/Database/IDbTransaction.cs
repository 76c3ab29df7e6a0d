using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database {

    #region IDbTransaction

    /// <summary>
    /// Repository transaction. It can nest, as InnerTransactionRollbacked shows.
    /// </summary>
    public interface IDbTransaction {

        #region Methods:Public

        /// <summary>
        ///   Starts the transaction.
        /// </summary>
        void BeginTransaction();

        /// <summary>
        ///   Starts the transaction.
        /// </summary>
        /// <param name="objectNames">Name of the objects which you that are facet to the transaction.</param>
        void BeginTransaction(string[] objectNames);

        /// <summary>
        ///   Ends the transaction with a commit.
        /// </summary>
        void CommitTransaction();

        /// <summary>
        ///   Ends the transaction with a rollback.
        /// </summary>
        void RollbackTransaction();

        /// <summary>
        ///   Determines whether a transaction is running.
        /// </summary>
        /// <returns> </returns>
        bool InTransaction();

        /// <summary>
        /// Determines whether we're in multiple transactions and whether the last one has been rollbacked.
        /// </summary>
        /// <returns>True if an inner transaction is rollbacked. False otherwise</returns>
        bool InnerTransactionRollbacked();

        #endregion Methods:Public
    }

    #endregion IDbTransaction
}
