using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;


namespace ZalneZa.Repository.Metadata.Exceptions
{
    #region 2701-2705
	/// <summary>
	/// The exception that is thrown when an item is being checked out by 
	/// another user and cannot be deleted or renamed, but it could be 
	/// overwritten.
	/// <para>Exception Range: 2701-2705</para>
	/// </summary>
	[Serializable]
	public class CheckedOutByAnotherUserException : RepositoryException
	{
		#region methods

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckedOutByAnotherUserException"/> class.
		/// </summary>
		public CheckedOutByAnotherUserException(Type type, ObjectDescriptor databaseObjectType, ObjectId id, RepositoryDatabaseException databaseException)
            : base(type, 2701, Resources.Strings_Exceptions.Exp_Tree_CheckedOutByAnotherUserException2.RTranslate(),
                databaseObjectType, id, databaseException.Message)
        { }

        /// <summary>
        /// Overload for when the lock holder is known: the user name goes into the message where
        /// the other overload puts the database error text. Both overloads report the same error
        /// number, 2701, so the number alone cannot tell a lock found by the database apart from
        /// one reported with a user name.
        /// </summary>
        public CheckedOutByAnotherUserException(Type type, ObjectDescriptor databaseObjectType, ObjectId id, string user)
            : base(type, 2701, Resources.Strings_Exceptions.Exp_Tree_CheckedOutByAnotherUserException,
                databaseObjectType, id, user)
        { }

		#region serialization constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutByAnotherUserException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
		protected CheckedOutByAnotherUserException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
		#endregion
		#endregion
	}
    #endregion
}
