namespace ZalneZa.Repository.Connector
{
	/// <summary>
	/// Specifies administrative tasks that can be performed using a SQLServer connection
	/// to a repository database.
	/// </summary>
	public interface ISqlServerRepositorySchemaAdministration : IRepositorySchemaAdministration, System.IDisposable
	{
		/// <summary>
		/// Creates a repository database with the specified name. The database file will be in the SQLServer Data folder.
		/// </summary>
		/// <param name="name">Name of the repository</param>
		/// <param name="useExistingDatabase">If true, this will indicate that even if the database
		/// exists, the creation of the database will have succeeded (as long as the database contains all
		/// of the required objects).</param>
		/// <param name="caseSensitiveDatabase">If <paramref name="useExistingDatabase"/> is true, this indicates if the
		/// database contains case-sensitive object names.</param>
		void CreateRepository(string name, bool useExistingDatabase, bool caseSensitiveDatabase);

		/// <summary>
		/// Registers an existing database with the specified database name, using a data file name
		/// that is at the specified path. The repository will be attached to the SQL Server 
		/// machine that this connection points to. 
		/// </summary>
		/// <param name="databaseName">Name of the database to assign to this database when registering.</param>
		/// <param name="dataFileName">Data file whose absolute path will be used to attach the database to the same SQL Server.
		/// The file must be accessible by the SQL Server machine itself.  You cannot attach a database
		/// that is on a network share using this method. The path must include the name of the file as well (i.e. this should be
		/// "c:\foo\bar.mdf" and not "c:\foo").</param>
		void AttachRepository(string databaseName, string dataFileName);

		/// <summary>
		/// Detaches the specified database from the given repository connection. The client
		/// needs to provide a repository connection pointing to the database being detached
		/// in order to do this, and this connection will be invalidated after this call. Only
		/// SQL Server databases can be detached with this method.
		/// </summary>
		/// <param name="databaseName">Name of the database that is to be detached.</param>
		/// <returns>On success, a SQL that can run on another SQL Server installation to attach the database.
		/// On failure, an error message providing details on why the database cannot be attached.</returns>
		string DetachRepository(string databaseName);
	}


	/// <summary>
	/// Defines administrative tasks that can be performed using an Oracle connection
	/// to a repository database.
	/// </summary>
	public interface IOracleRepositorySchemaAdministration : IRepositorySchemaAdministration, System.IDisposable
	{
		/// <summary>
		/// Creates an Oracle repository that has the specified name and password. The database as
		/// stored in the tablespace provided by the user.
		/// </summary>
		/// <param name="name">Name of user in the repository database</param>
		/// <param name="password">Password of the user in the repository database</param>
		/// <param name="tablespace">Tablespace to create the table into.  If this is null or empty
		/// then the default tablespace will be used.</param>
		/// <param name="useExistingTablespace">If true, this will indicate that even if the tablespace
		/// exists, the creation of the database will have succeeded (as long as the tablespace contains all
		/// of the required objects).</param>
		/// <param name="customScript">Customized script to obtain an access to specific tablespaces. Final command should have the format of: "CREATE TABLESPACE .. VALUES (",["TABLESPACE NAME"] ..."</param>
		void CreateRepository(string name, string password, string tablespace, bool useExistingTablespace, string customScript);
	}
}
