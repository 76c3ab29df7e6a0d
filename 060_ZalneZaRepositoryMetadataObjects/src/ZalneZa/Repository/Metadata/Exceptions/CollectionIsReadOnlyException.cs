/*
 * Reports an attempted add into a collection that cannot be edited, passing a fixed log id, a
 * fixed message and the collection's object type to RepositoryException.
 */
using System;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// An edit (add) inside a collection that cannot be edited.
	/// </summary>
	[Serializable]
	public sealed class CollectionIsReadOnlyException : RepositoryException
	{
		/// <summary>
		/// The object type is the only message argument; the type parameter goes to the base
		/// unchanged.
		/// </summary>
		public CollectionIsReadOnlyException(Type type, ObjectDescriptor objectType)
			: base(type, LogId.ObjectCollectionIsReadOnly, Resources.Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Add, objectType)
		{
		}

		/// <summary>
		/// Serialization constructor, needed for the [Serializable] contract so the base can
		/// restore the exception's state.
		/// </summary>
		private CollectionIsReadOnlyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
