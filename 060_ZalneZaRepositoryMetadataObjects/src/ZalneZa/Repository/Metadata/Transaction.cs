using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// A transaction the user has open on the repository (RepositoryMetadata.BeginTransaction):
    /// Commit commits it on the server; disposing it uncommitted, or after the server timed it
    /// out, rolls it back and drops the local changes.
    /// </summary>
    internal sealed class Transaction : ITransaction
    {
        private readonly Repository _repository;

        internal Transaction(Repository repository, ObjectDescriptor[] objectTypes)
        {
            _repository = repository;
            TransactionId = repository.Data.BeginTransaction(objectTypes.Select(t => (ObjectDescriptorPacket)t).ToArray());
            IsActive = true;
        }

        public ObjectId TransactionId { get; private set; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// Gets or sets whether the server timed the transaction out (its changes are lost).
        /// </summary>
        public bool Timeout { get; set; }

        public void Commit()
        {
            if (!IsActive)
                return;
            if (Timeout)
            {
                Rollback();
                return;
            }
            _repository.Data.CommitTransaction();
            End();
        }

        public void Rollback()
        {
            if (!IsActive)
                return;
            if (!Timeout)
                _repository.Data.RollbackTransaction();
            End();
            _repository.InvalidateAll();
        }

        public void Dispose()
        {
            Rollback();
        }

        private void End()
        {
            IsActive = false;
            if (_repository.Transaction == this)
                _repository.Transaction = null;
        }
    }
}
