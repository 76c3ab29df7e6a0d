/*
 * Reports a member whose id, root, type or name differs from the expected one. The message text is
 * chosen from the Property value, and the object type, expected value and actual value go to
 * RepositoryException as message arguments. The array overload turns several acceptable
 * descriptors into one string before calling the main constructor.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Exceptions
{
	/// <summary>
	/// A member whose id, root (repository) or type is not the one expected.
	/// </summary>
	[Serializable]
	public sealed class InconsistentMemberPropertyException : RepositoryException
	{
		/// <summary>
		/// Which property has the inconsistent value.
		/// </summary>
		public enum Property
		{
			Id,
			Root,
			Type,
			Name
		}

		public InconsistentMemberPropertyException(Type type, Property property, ObjectDescriptor objectType, object expected, object actual)
			: base(type, LogId.InconsistentMemberProperty, GetMessage(property), objectType, expected, actual)
		{
		}

		/// <summary>
		/// Example: expected descriptors A and B become the single string "A, B", built from each
		/// descriptor's ToString.
		/// </summary>
		public InconsistentMemberPropertyException(Type type, Property property, ObjectDescriptor objectType, ObjectDescriptor[] expected, ObjectDescriptor actual)
			: this(type, property, objectType, string.Join(", ", expected.Select(d => d.ToString())), actual)
		{
		}

		private InconsistentMemberPropertyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		private static string GetMessage(Property property)
		{
			switch (property)
			{
				case Property.Id:
					return Resources.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_ID;
				case Property.Root:
					return Resources.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Root;
				case Property.Type:
					return Resources.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Type;
				// Any value not matched above falls here, so Name and any integer cast to Property
				// outside the listed values both get the name message.
				default:
					return Resources.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Name;
			}
		}
	}
}
