using System;
using System.Collections.Generic;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Exposes Oracle-specific operations.
	/// </summary>
	public interface IOracleManager : IDatabaseManager
	{   
		///<summary> Gets all users. <see cref="IOracleManager"/> </summary>
		IEnumerable<string> GetUsers();

		///<summary> Drops a user. <see cref="IOracleManager"/> </summary>
		///<param name="user">User name.</param>  
		///<param name="tablespaceName">If specified, the tablespace will also be dropped.</param>
		void DropUser(string user, string tablespaceName = null);
		
		///<summary> Checks whether a tablespace exists. <see cref="IOracleManager"/> </summary>
		bool TablespaceExist(string tablespace);
		
		///<summary> Checks whether a user exists. <see cref="IOracleManager"/> </summary>
		bool UserExist(string username);

		///<summary> Gets tablespaces. <see cref="IOracleManager"/> </summary>
		IEnumerable<string> GetTablespaces(Func<string, DatabaseConnector, bool> filter = null);

		///<summary> Gets tablespaces containing the tables. <see cref="IOracleManager"/> </summary>
		IEnumerable<string> GetTablespacesByTableNames(params string[] tableNames);

		///<summary> Check if tablespace name is valid. <see cref="IOracleManager"/> </summary>
		bool IsTablespaceNameValid(string tablespaceName);

		///<summary> Check if tablespace name is valid. <see cref="IOracleManager"/> </summary>
		bool IsTablespaceNameValid(string tablespaceName, out string errorMessage);

		///<summary> Check if tablespace name can be fixed by using FixTablespaceName. <see cref="IOracleManager"/> </summary>
		string FixTableSpaceName(string tablespaceName);
		
		///<summary> Check if user name is valid. <see cref="IOracleManager"/> </summary>
		bool IsUserNameValid(string userName);

		///<summary> Check if user name is valid. <see cref="IOracleManager"/> </summary>
		bool IsUserNameValid(string userName, out string errorMessage);

		///<summary> Check if user name can be fixed by using FixUserName. <see cref="IOracleManager"/> </summary>
		string FixUserName(string userName);

		///<summary> Determine if tablespace exists. <see cref="IOracleManager"/> </summary>
		bool DoesTablespaceExist(string tablespaceName);

		///<summary> Determine if user exists. <see cref="IOracleManager"/> </summary>
		bool DoesUserExist(string userName);

		///<summary> Gets default tablespace for the user. <see cref="IOracleManager"/> </summary>
		string GetDefaultTablespace(string username);
	}
}
