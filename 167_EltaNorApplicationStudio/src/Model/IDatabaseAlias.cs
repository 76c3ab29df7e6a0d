using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Represents an MT Report database alias as used for an MT Report catalog.
	/// </summary>
	public interface IDatabaseAlias
	{
		/// <summary>
		/// A read-only property providing the unique ID of the database alias
		/// within a COS.
		/// </summary>
		Guid ID { get; }

		/// <summary>
		/// A read-only property indicating the database type of the alias.
		/// </summary>
		DatabaseAliasType Type { get; }

		string Name { get; }

		string Description
		{
			get; set;
		}

		ObjectPermissionAccess Permission { get; }

		bool Connected
		{
			get;
		}

		string ServerName
		{
			get; set;
		}

		string DatabaseName
		{
			get; set;
		}

		/// <summary>
		/// Read-only, unlike ServerName and DatabaseName, which can be set. Login and Logout are
		/// paired with the LoggedIn, LoggInFailed and LoggedOut events.
		/// </summary>
		string ConnectionString
		{
			get;
		}

		bool Login();

		bool Logout();

		bool Update();

		bool Refresh();

		event EventHandler<DatabaseAliasEventArgs> LoggedIn;

		event EventHandler<DatabaseAliasLoginFailedEventArgs> LoggInFailed;

		event EventHandler<DatabaseAliasEventArgs> LoggedOut;
	}
}
