/*
 * Builds a two-level security exception hierarchy on RepositoryException. SecurityException uses
 * id 2004, and the derived AuthenticationException uses id 2301. Public constructors fix the id.
 * Protected constructors let subclasses pass their own id straight through to RepositoryException.
 * The message and args are passed on as given, with or without an inner exception.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Repository.Resources;


namespace ZalneZa.Repository.Common.Exceptions {

	[Serializable]
	public class SecurityException : RepositoryException {

		public SecurityException(Type type, string message, params object[] args) : base(type, 2004, message, args) { }
		public SecurityException(Type type, Exception inner, string message, params object[] args) : base(type, 2004, inner, message, args) { }

		/// <summary>
		/// Protected so that derived types can replace 2004 with their own id;
		/// AuthenticationException's public constructors send 2301 through here.
		/// </summary>
		protected SecurityException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }
		protected SecurityException(Type type, int id, Exception inner, string message, params object[] args) : base(type, id, inner, message, args) { }

		protected SecurityException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}


	[Serializable]
	public class AuthenticationException : SecurityException {

		public AuthenticationException(Type type, string message, params object[] args) : base(type, 2301, message, args) { }
		public AuthenticationException(Type type, Exception inner, string message, params object[] args) : base(type, 2301, inner, message, args) { }

		/// <summary>
		/// Lets classes deriving from AuthenticationException supply their own id instead of 2301.
		/// </summary>
		protected AuthenticationException(Type type, int id, Exception inner, string message, params object[] args) : base(type, id, inner, message, args) { }
		protected AuthenticationException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }

		protected AuthenticationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
