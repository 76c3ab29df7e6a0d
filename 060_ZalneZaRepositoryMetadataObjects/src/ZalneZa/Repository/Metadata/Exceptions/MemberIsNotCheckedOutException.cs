/*
 * Reports a change to an object that has not been checked out, passing the object type and its
 * ObjectId to RepositoryException as message arguments under the MemberIsNotCheckedOut log id.
 */
using System;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// A change to an object that is not checked out.
	/// </summary>
	[Serializable]
	public sealed class MemberIsNotCheckedOutException : RepositoryException
	{
		public MemberIsNotCheckedOutException(Type type, ObjectDescriptor objectType, ZalneZa.Common.ObjectId id)
			: base(type, ZalneZa.Repository.Common.LogId.MemberIsNotCheckedOut, Resources.Strings_Exceptions.Exp_Tree_MemberIsNotCheckedOutException, objectType, id)
		{
		}

		/// <summary>
		/// Serialization constructor kept for the [Serializable] contract.
		/// </summary>
		private MemberIsNotCheckedOutException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
