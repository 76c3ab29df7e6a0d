using System;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace ZalneZa.Repository.SqlServer
{
	/// <summary>
	/// The SQL-Server is paused.
	/// </summary>
	[Serializable]
	public class SqlServerPausedException : DWCoreException
	{
		/// <summary>
		/// Initializes a new instance of the SqlServerPausedException class.
		/// </summary>
		public SqlServerPausedException()
			: base(1600, Strings_Exceptions.Exp_SQLServerPaused)
		{
		}
	}

	/// <summary>
	/// The SQL-Server is stopped.
	/// </summary>
	[Serializable]
	public class SqlServerStoppedException : DWCoreException
	{
		/// <summary>
		/// Initializes a new instance of the SqlServerStoppedException class.
		/// </summary>
		public SqlServerStoppedException() : base(1601, Strings_Exceptions.Exp_SQLServerStopped) {}
	}

	/// <summary>
	/// Authentification error: User can not be connected to server.
	/// </summary>
	[Serializable]
	public class SqlServerWrongUsernamePasswordException : DWCoreException
	{
		/// <summary>
		/// Initializes a new instance of the SqlServerWrongUsernamePasswordException class.
		/// </summary>
		public SqlServerWrongUsernamePasswordException()
			: base(1602, Strings_Exceptions.Exp_SQLServerWrongUsernamePassword) {}
	}

	/// <summary>
	/// Authentification error: User can not be connected to server.
	/// </summary>
	[Serializable]
	public class SqlServerAuthenticationException : DWCoreException
	{
		/// <summary>
		/// Initializes a new instance of the SqlServerAuthenticationException class.
		/// </summary>
		public SqlServerAuthenticationException() : base(1603, Strings_Exceptions.Exp_SQLServerAuthentication) {}
	}

	/// <summary>
	/// SQL-Server log error: database is not existing.
	/// </summary>
	[Serializable]
	public class SqlServerDatabaseNotExistingException : DWCoreException
	{
		/// <summary>
		/// Initializes a new instance of the SqlServerDatabaseNotExistingException class.
		/// </summary>
		public SqlServerDatabaseNotExistingException()
			: base(1604, Strings_Exceptions.Exp_SQLServerDatabaseNotExisting) {}
	}
}
