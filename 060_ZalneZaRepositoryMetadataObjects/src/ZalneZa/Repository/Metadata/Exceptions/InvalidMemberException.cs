using System;
using System.Runtime.Serialization;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// An object that is no longer valid (deleted, terminated or not loaded) is used.
	/// </summary>
	[Serializable]
	public sealed class InvalidMemberException : RepositoryException
	{
		public InvalidMemberException(Type type, ObjectDescriptor objectType, ObjectId id)
			: base(type, ZalneZa.Repository.Common.LogId.InvalidMember, Resources.Strings_Exceptions.Exp_Tree_InvalidMemberException, objectType, id)
		{
		}

		private InvalidMemberException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
