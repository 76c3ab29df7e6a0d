/*
 * Reports a transaction that ran past its time limit and was rolled back, keeping its transaction
 * and repository ObjectIds. GetObjectData writes them under "TransactionId" and "RepositoryId"
 * before the base data, and the protected constructor reads them back by the same keys.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Common.Exceptions
{
	[Serializable]
	public class TransactionTimeoutException : RepositoryException
	{
		public TransactionTimeoutException(Type type, ObjectId transactionId, ObjectId repositoryId)
			: base(type, "Transaction timed out. Automatic rollback was performed.")
		{
			// An instance built through this constructor never holds a null or empty id; a bad id
			// throws before anything is stored.
			ArgumentValidator.IsNotNullOrEmpty("transactionId", transactionId);
			ArgumentValidator.IsNotNullOrEmpty("repositoryId", repositoryId);
			TransactionId = transactionId;
			RepositoryId = repositoryId;
		}
		protected TransactionTimeoutException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			TransactionId = info.GetObjectId("TransactionId");
			RepositoryId = info.GetObjectId("RepositoryId");
		}

		public ObjectId TransactionId { get; private set; }
		public ObjectId RepositoryId { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("TransactionId", TransactionId);
			info.AddValue("RepositoryId", RepositoryId);
			base.GetObjectData(info, context);
		}
	}
}
