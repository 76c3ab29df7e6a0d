using System;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// A member asked for by name or id that the collection does not hold or the user may not see.
	/// </summary>
	[Serializable]
	public sealed class MemberDoesNotExistOrIsNotAccessibleException : RepositoryException
	{
		public MemberDoesNotExistOrIsNotAccessibleException(Type type, ObjectDescriptor objectType, object member)
			: base(type, LogId.MemberDoesNotExistOrIsNotAccessible, Resources.Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, objectType, member)
		{
		}

		private MemberDoesNotExistOrIsNotAccessibleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
