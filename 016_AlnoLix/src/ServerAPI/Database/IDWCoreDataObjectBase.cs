/*
 * Declares session setup and state for the data object: login against a repository by name or by
 * registration, identity and culture of the logged-in user, command timeout, shared connections
 * and database date helpers.
 */
using System;
using System.Data;
using AlnoLix.Tools.Configuration;
namespace AlnoLix.ServerAPI.Database
{
	public interface IDWCoreDataObjectBase : IDWCoreTransaction
	{
		void Close();
		bool Connected{get;}
		string[] ListOfRepositoryNames();
		string DatabaseBuildVersion();
		bool Login(string RepositoryName, string Ticket, string Culture);
		bool Login(IRepositoryRegistration CommonObjectStore, string Ticket, string Culture);
		DataTable GetPermissions(string PermissionTypeID);
		bool HasPermission(string PermissionID);
		void RefreshObjectList();
		void CheckAndRefreshObjectList();
		Guid UserID();
		string Username();
		Guid CosID();
		string Culture();
		/// <summary>
		/// Culture is read by the parameterless overload and set by this one, rather than through a
		/// property.
		/// </summary>
		void Culture(string cultureString);
		bool CreateUniqueNames {get;set;}
		int CurrentConnectionID{get;}
		bool SetSharedConnection(int connectionID, string ticket);
		void SetCommandTimeout(int sec);
		int GetCommandTimeout();

		DateTime GetCurrentDBTime();

		string GetDBDateConverter();
		string GetDBDateFormat();
	}
}
