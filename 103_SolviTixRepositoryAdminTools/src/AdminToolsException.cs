/*
 * Defines the exception type the admin tools throw, a thin subclass of RepositoryException whose
 * constructors all forward to the base type unchanged. Four overloads take no id and pass the
 * fixed code 2000. The other four let the caller supply its own id. Within each group, the
 * overloads differ only in whether they take an inner exception and format arguments for the
 * message.
 */
using ZalneZa.Repository.Common.Exceptions;
using System;
using System.Runtime.Serialization;

namespace SolviTix.Repository.AdminTools
{
    public class AdminToolsException : RepositoryException
    {
        public AdminToolsException(Type type, string message)
            : base(type, 2000, message)
        {
        }

        public AdminToolsException(Type type, string message, params object[] args)
            : base(type, 2000, message, args)
        {
        }

        public AdminToolsException(Type type, Exception inner, string message)
            : base(type, 2000, inner, message)
        {
        }

        public AdminToolsException(Type type, Exception inner, string message, params object[] args)
            : base(type, 2000, inner, message, args)
        {
        }

        public AdminToolsException(Type type, int id, string message)
            : base(type, id, message)
        {
        }

        public AdminToolsException(Type type, int id, string message, params object[] args)
            : base(type, id, message, args)
        {
        }

        public AdminToolsException(Type type, int id, Exception inner, string message)
            : base(type, id, inner, message)
        {
        }

        public AdminToolsException(Type type, int id, Exception inner, string message, params object[] args)
            : base(type, id, inner, message, args)
        {
        }

        /// <summary>
        /// Passes the serialized state straight to the base constructor of the same shape, so no
        /// extra fields are stored here.
        /// </summary>
        protected AdminToolsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
