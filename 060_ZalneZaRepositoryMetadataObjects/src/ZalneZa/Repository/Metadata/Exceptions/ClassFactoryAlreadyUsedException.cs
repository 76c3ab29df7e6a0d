using System;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// A class factory is replaced after it has already created objects.
	/// </summary>
	[Serializable]
	public sealed class ClassFactoryAlreadyUsedException : RepositoryException
	{
		public ClassFactoryAlreadyUsedException(Type type, object factory)
			: base(type, LogId.ClassFactoryAlreadyUsed, Resources.Strings_Exceptions.Exp_Tree_ClassFactoryAlreadyUsedException, factory.GetType().FullName)
		{
		}

		private ClassFactoryAlreadyUsedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
