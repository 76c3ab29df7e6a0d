using System;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Transaction scope to use to wrap a repository call
    /// </summary>
    internal class TransactionScope : IDisposable
    {
        private RepositoryBase _repository;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository">Repository to wrap with a transaction</param>
        public TransactionScope(RepositoryBase repository)
            : this(repository, new ObjectDescriptorPacket[0])
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository">Repository to wrap with a transaction</param>
        /// <param name="objectTypes">List of object types that will be modified during this transaction (other tables than the ones in the object map will then be tagged as changed)</param>
        public TransactionScope(RepositoryBase repository, params ObjectDescriptorPacket[] objectTypes)
        {
            ArgumentValidator.IsNotNull("repository", repository);

            // Do not create a nested transaction if another one is already open !!
            if (!repository.IsInTransaction())
            {
                _repository = repository;
                repository.BeginTransaction(objectTypes);
            }
        }

        /// <summary>
        /// Completetx the transaction
        /// </summary>
        public void Complete()
        {
            if (_repository != null)
            {
                _repository.CommitTransaction();
                _repository = null;
            }
        }

        /// <summary>
        /// OnDispose
        /// </summary>
        public void Dispose()
        {
            if (_repository != null)
            {
                _repository.RollbackTransaction();
                _repository = null;
            }
        }
    }
}
