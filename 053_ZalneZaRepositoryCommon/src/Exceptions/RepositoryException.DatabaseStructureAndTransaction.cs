using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Represents unknown database structure exceptions.
    /// </summary>
    [Serializable]
    public class UnknownDatabaseStructureException : RepositoryException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public UnknownDatabaseStructureException(Type type)
            : base(type, (int)RepositoryExceptions.UnknownDatabaseStructure, Strings_Exceptions.Exp_UnknownDatabaseStructure)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UnknownDatabaseStructureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents wrong user transaction exceptions.
    /// </summary>
    [Serializable]
    public class WrongUserTransactionException : RepositoryException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="message">Exception message</param>
        /// <param name="args">Format parameters</param>
        public WrongUserTransactionException(Type type, String message, params object[] args)
            : base(type, (int)RepositoryExceptions.WrongUserTransaction, message, args)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="id">Operation result id.</param>
        /// <param name="message">Exception message</param>
        /// <param name="args">Format parameters</param>
        public WrongUserTransactionException(Type type, int id, String message, params object[] args)
            : base(type, id, message, args)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="inner">Inner exception</param>
        /// <param name="message">Exception message</param>
        /// <param name="args">Format parameters</param>
        public WrongUserTransactionException(Type type, Exception inner, String message, params object[] args)
            : base(type, (int)RepositoryExceptions.WrongUserTransaction, inner, message, args)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="id">Operation result id.</param>
        /// <param name="inner">Inner exception</param>
        /// <param name="message">Exception message</param>
        /// <param name="args">Format parameters</param>
        public WrongUserTransactionException(Type type, int id, Exception inner, String message, params object[] args)
            : base(type, id, inner, message, args)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected WrongUserTransactionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
