using System;

using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema
{
	/// <summary>
	/// This is a per-provider contract for the schema lifecycle (version, create, update and drop)
	/// and for the tenant connections. GetSchemaVersion returns null on error instead of throwing,
	/// while TestConnection returns false instead of throwing. Connection strings are returned
	/// without passwords, so a caller must add credentials before connecting. Create, update and
	/// drop connection each declare a not-allowed exception.
	/// </summary>
	public interface IDatabaseSchemaManager
	{
		/// <summary>
		/// Returns the schema version of an exisitg database.
		/// Please use this method when DropSchema, CreateSchema or UpdateSchema cannot be used because of different security informations.
		/// On success the returned Version is the current schema version of the database on error a null value is returned.
		/// </summary>
		/// <param name="tenant">the tenant</param>
		/// <returns>a Version instance</returns>
		Version GetSchemaVersion(Tenant tenant);

		/// <summary>
		/// Returns the schema version of the expected schema
		/// </summary>
		/// <returns>a Version instance</returns>
		Version GetExpectedSchemaVersion();

		/// <summary>
		/// Creates database with database schema. 
		/// <para>The method behavior depends on descriptor properties. If ConnectUsingSchemaUser is set to true the method implement override behavior 
		/// and only database schema will be overrided (UpdateSchema).</para>
		/// </summary>
		/// <param name="descriptor"></param>
		void CreateSchema(CreateDatabaseDescriptor descriptor);

		/// <summary>
		/// Update database schema
		/// </summary>
		/// <param name="tenant">Connection Info</param>
		void UpdateSchema(Tenant tenant);

		/// <summary>
		/// Drop database
		/// </summary>
		/// <param name="descriptor">Drop action descriptor</param>
		void DropSchema(DropDatabaseDescriptor descriptor);

		/// <summary> 
		/// Get database connection string used by connection set as current. 
		/// Method returns pair of schema user and tenant connections.
		/// Connection strings are returned without password set. 
		/// </summary>
		/// <param name="tenant">with the data 
		/// </param>
		/// <returns>find in the pair of connection strings</returns>
		/// <remarks>
		/// Default implementation : Get child connection with transaction connection mode with property userSchema
		///							else return the connection with transaction connection mode and remove userSchema property
		/// </remarks>
		IConnectionStringBuilder GetConnection(Tenant tenant);

		/// <summary>
		/// Create database connection string used by connection set as current.
		/// Method create a pair of schema user and tenant connections.
		/// Connection strings are returned without password set. 
		/// </summary>
		/// <param name="tenant">with the data </param>
		///<param name="connection">the connection to update</param>
		///<exception cref="UpdateConnectionNotAllowedException"></exception>
		void UpdateConnection(Tenant tenant,IConnectionStringBuilder connection);


		/// <summary>
		/// Create database connection string used by connection set as current. 
		/// Method return only parent connection with System connection mode 
		/// Connection strings are returned without password set. 
		/// </summary>
		/// <param name="tenant">with the data </param>
		/// <param name="connection">if exists </param>
        /// <exception cref="CreateConnectionNotAllowedException"></exception>
		void CreateConnection(Tenant tenant,IConnectionStringBuilder connection);

		/// <summary> 
		/// Remove connection string used by connection set as current. 
		/// </summary>
		/// <param name="tenant">with the data for connection to remove 
		/// </param>
		/// <exception cref="DropConnectionNotAllowedException"></exception>
		/// <remarks>
		///  Default implementation : removes connection with transaction connection mode with property userSchema
		///							else removes the parent connection with transaction connection mode and remove corresponding mode connection
		/// </remarks>
		void DropConnection(Tenant tenant);

		///<summary>
		/// Create a connection to the server without exceptions, with existing ConnectionStringBuilder
		///Check the connection using the given connection string builder and the ability of the connection to communicate with server.
		/// </summary>
		///<param name="connection"></param>
		///<param name="checkSchemaStructure"></param>
		///<returns>return true if it can connect, false if exceptions are thrown and </returns>
		bool TestConnection(IConnectionStringBuilder connection,bool checkSchemaStructure);
	}
}
