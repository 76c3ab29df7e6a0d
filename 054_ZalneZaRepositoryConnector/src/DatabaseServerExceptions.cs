using System;
using System.Runtime.Serialization;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Connector
{
    /// <summary>
    /// The database server refused the login of the repository connection.
    /// </summary>
    [Serializable]
    public class DatabaseAuthenticationException : RepositoryException
    {
        public DatabaseAuthenticationException(Type type, string message) : base(type, LogId.DatabaseServerWrongAuthentication, message) { }

        protected DatabaseAuthenticationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The server answers, but the repository database it names does not exist there.
    /// </summary>
    [Serializable]
    public class DatabaseNotExistException : RepositoryException
    {
        public DatabaseNotExistException(Type type, string message) : base(type, LogId.DatabaseServerDatabaseNotExist, message) { }

        protected DatabaseNotExistException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The database server does not answer.
    /// </summary>
    [Serializable]
    public class ServerStoppedException : RepositoryException
    {
        public ServerStoppedException(Type type) : base(type, LogId.DatabaseServerStopped, Strings_Exceptions.Exp_ServerStopped) { }

        protected ServerStoppedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The database server is paused and takes no new connections.
    /// </summary>
    [Serializable]
    public class ServerPausedException : RepositoryException
    {
        public ServerPausedException(Type type) : base(type, LogId.DatabaseServerPaused, Strings_Exceptions.Exp_ServerPaused) { }

        protected ServerPausedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The database chose the command as the victim of a deadlock.
    /// </summary>
    [Serializable]
    public class DatabaseDeadlockException : RepositoryException
    {
        public DatabaseDeadlockException(Type type, Exception inner) : base(type, LogId.DatabaseServerDeadlock, inner, Strings_Exceptions.Exp_DWCoreDeadlockInDatabaseException) { }

        protected DatabaseDeadlockException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
