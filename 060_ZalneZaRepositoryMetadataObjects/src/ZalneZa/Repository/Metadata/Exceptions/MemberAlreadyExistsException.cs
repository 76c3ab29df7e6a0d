using System;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// An object of the same name already exists where the new one is added.
	/// </summary>
	[Serializable]
	public sealed class MemberAlreadyExistsException : RepositoryException
	{
		public MemberAlreadyExistsException(Type type, ObjectDescriptor objectType, string name)
			: base(type, LogId.MemberAlreadyExists, Resources.Strings_Exceptions.Exp_Tree_MemberAlreadyExistsException, objectType, name)
		{
		}

		private MemberAlreadyExistsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
