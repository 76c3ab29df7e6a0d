using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;


namespace ZalneZa.Repository.Metadata.Exceptions
{
    #region 2711-2720

	/// <summary>
	/// An exception that is thrown when an object is being added as 
	/// a child of another object and the new object is not compatible 
	/// with its new parent.
	/// </summary>
	[Serializable]
	public sealed class ChildObjectTypeNotCompatibleException : RepositoryException
	{
		#region methods

		/// <summary>
		/// Initializes a new instance of the <see cref="ChildObjectTypeNotCompatibleException"/> class.
		/// </summary>
		public ChildObjectTypeNotCompatibleException(Type type, RepositoryDatabaseException inner)
			: base(type, 2717, inner, null)
		{ }
		
		#region serialization
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ChildObjectTypeNotCompatibleException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		private ChildObjectTypeNotCompatibleException(
			SerializationInfo info,
			StreamingContext context
			)
			: base(info, context)
		{ }
		#endregion
		#endregion
	}
    #endregion
}
