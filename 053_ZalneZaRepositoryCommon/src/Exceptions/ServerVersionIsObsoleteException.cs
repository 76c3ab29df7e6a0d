/*
 * Exception for a database server older than required, with id 2205. isSqlServer picks the SQL
 * Server or the Oracle message, and serverVersion and requiredVersion are passed on as message
 * arguments.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Repository.Resources;


namespace ZalneZa.Repository.Common.Exceptions {

	[Serializable]
	public class ServerVersionIsObsoleteException : RepositoryException {

		public ServerVersionIsObsoleteException(Type type, bool isSqlServer, Version serverVersion, Version requiredVersion) : base(type, 2205, isSqlServer ? Strings_Exceptions.Exp_Obsolete_SQL_Server : Strings_Exceptions.Exp_Obsolete_Oracle_Server, serverVersion, requiredVersion) { }

		protected ServerVersionIsObsoleteException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
