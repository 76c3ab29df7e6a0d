#region Using directives

	using System;
	using System.ComponentModel;
	using System.Security.Principal;
	using System.Threading;
	using Microsoft.AnalysisServices;
	using Microsoft.AnalysisServices.AdomdClient;
	using Ixritra.PM.Diagnostics;
	using Ixritra.PM.Security;

#endregion // Using directives

namespace Ixritra.PM.Olap
{
	#region OlapServerSta class

	/// <summary>
	/// Summary description for OlapServerSta. Uses Single Threaded COM Apartment.
	/// </summary>
	public class OlapServerSta : OlapServer
	{
		#region ManagementThread methods and primitive class

		#region ManagementThread methods

		/// <summary>
		/// The flag is set once by Dispose(bool) and guards the end-of-thread signal against repeat
		/// calls.
		/// </summary>
		protected bool _olapServerStaDisposed = false;
		/// <summary>
		/// This field holds the single pending request. It is written by the caller thread before
		/// it signals and read by the method thread after it wakes.
		/// </summary>
		private object _methodParameters;

		/// <summary>
		/// The current principal when the OlapServerSta class is invoked.
		/// </summary>
		private WindowsIdentity _impersonatedIdentity;

		/// <summary>
		/// A flag to indicate that the secondary thread should exit.
		/// </summary>
		private bool _endThread;

		/// <summary>
		/// The second thread used to isolate the COM objects from the main thread.
		/// </summary>
		private Thread _methodThread;

		/// <summary>
		/// An exception thrown by the method called.
		/// </summary>
		private Exception _threadException;

		/// <summary>
		/// Optionally the user to use to run the secondary thread when remoting is
		/// being used under IIS and the user itself cannot be impersonated.
		/// </summary>
		private string _impersonateDomain;

		/// <summary>
		/// Optionally the user to use to run the secondary thread when remoting is
		/// being used under IIS and the user itself cannot be impersonated.
		/// </summary>
		private string _impersonateUser;

		/// <summary>
		/// Optionally the user to use to run the secondary thread when remoting is
		/// being used under IIS and the user itself cannot be impersonated.
		/// </summary>
		private string _impersonatePassword;

		/// <summary>
		/// Constructor.
		/// </summary>
		public OlapServerSta() : this( ModelType.MPCModel, null, null, null, null, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
        public OlapServerSta(ModelType modelType)
            : this(modelType, null, null, null, null, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
        public OlapServerSta(string olapConnectString, string sqlConnectString)
            : this(ModelType.MPCModel, olapConnectString, sqlConnectString, null, null, null)
        {
        }

		/// <summary>
		/// Constructor.
		/// </summary>
        public OlapServerSta(ModelType modelType, string olapConnectString, string sqlConnectString)
            : this(modelType, olapConnectString, sqlConnectString, null, null, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OlapServerSta(string impersonateDomain, string impersonateUser, string impersonatePassword)
			: this( ModelType.MPCModel, null, null, impersonateDomain, impersonateUser, impersonatePassword)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public OlapServerSta(string olapConnectString, string sqlConnectString, string impersonateDomain, string impersonateUser, string impersonatePassword)
          : this(ModelType.MPCModel, olapConnectString, sqlConnectString, impersonateDomain, impersonateUser, impersonatePassword)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
        public OlapServerSta(ModelType modelType, string impersonateDomain, string impersonateUser, string impersonatePassword)
            : this(modelType, null, null, impersonateDomain, impersonateUser, impersonatePassword)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
        public OlapServerSta(ModelType modelType, string olapConnectString, string sqlConnectString, string impersonateDomain, string impersonateUser, string impersonatePassword)
            : base(modelType)
		{
			// Save these for impersonation on the secondary thread.
			_impersonateDomain = impersonateDomain;
			// The credentials are kept for the method thread, which reads them in ImpersonateUser
			// once it starts.
			_impersonateUser = impersonateUser;
			_impersonatePassword = impersonatePassword;

			// Thread must be started with the right identity.
			StartMethodThread();

			// Now connect to the servers as the right identity running on the secondary thread. 
			// Only do it if really required, as the objects return empty collections when not connected.
			if ( !string.IsNullOrEmpty(olapConnectString) )
			{
				// This runs on the method thread under its impersonated identity. It is skipped
				// for an empty string, because an unconnected server returns empty collections
				// rather than failing.
				OlapConnect(olapConnectString);
			}

			// If the SQL connection fails, the OLAP connection made above is closed before the
			// exception propagates, so a failed constructor does not leave a live OLAP session
			// behind.
			try
			{
				if ( !string.IsNullOrEmpty(sqlConnectString) )
				{
					SqlConnect(sqlConnectString);
				}
			}
			catch ( Exception )
			{
				// Rollback in case of error.
				if ( !string.IsNullOrEmpty(olapConnectString) )
				{
					// This disconnects only when a connect was actually attempted, which mirrors
					// the check around OlapConnect above.
					OlapDisconnect();
				}
				// The method thread has already been started at this point, so it is ended here.
				Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Dispose of the object.
		/// </summary>
		protected void Dispose( bool disposing )
		{
			// The flag makes repeat calls do nothing, so the end signal is sent to the thread only
			// once.
			if ( !_olapServerStaDisposed )
			{
				_olapServerStaDisposed = true;
				if ( disposing )
				{
					// Terminate the secondary thread.
					_endThread = true;
					// The field is cleared before the signal is sent, so CallMethodOnThread
					// rejects any further calls.
					_methodThread = null;
					// This wakes the loop in MethodThreadProc. The loop then sees _endThread,
					// skips the call and exits. The thread's finally then sets
					// _methodDoneThreadEvent with no waiter, leaving that auto-reset event
					// signalled.
					_callMethodThreadEvent.Set();
				}
			}
		}

		#endregion // ManagementThread methods

		#endregion // ManagementThread methods and primitive class

		#region Methods which correspond to the base class methods.

		/// <summary>
		/// Dispose of the object.
		/// </summary>
		public new void Dispose()
		{
			// Create an instance of the parameters class and hold it as an object.
			DisposeParameters disposeParameters = new DisposeParameters();

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(disposeParameters);

			// Terminate the secondary thread.
			Dispose(true);
		}

		/// <summary>
		/// Connect to the OLAP server defined by the connection string.
		/// </summary>
		public override void OlapConnect( string olapConnectString)
		{
			// Create an instance of the parameters class and hold it as an object.
			OlapConnectParameters methodParameters = new OlapConnectParameters();

			// Set up the parameters.
			methodParameters.OlapConnectString = olapConnectString;

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Connect to the OLAP server defined by the connection and type.
		/// </summary>
		public void OlapConnect( string olapConnectString, OlapServerType olapServerType)
		{
			// Create an instance of the parameters class and hold it as an object.
			OlapConnectServerTypeParameters methodParameters = new OlapConnectServerTypeParameters();

			// Set up the parameters.
			methodParameters.OlapConnectString = olapConnectString;
			methodParameters.OlapServerType = olapServerType;

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}
		
		/// <summary>
		/// Disconnect from the OLAP server.
		/// </summary>
		public override void OlapDisconnect()
		{
			// Create an instance of the parameters class and hold it as an object.
			OlapDisconnectParameters methodParameters = new OlapDisconnectParameters();

			// No parameters to set.
			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Connect to ADOMD server.
		/// </summary>
		public override void AdomdConnect( string adomdConnectString)
		{
			// Create an instance of the parameters class and hold it as an object.
			AdomdConnectParameters methodParameters = new AdomdConnectParameters();

			// Set up the parameters.
			methodParameters.AdomdConnectString = adomdConnectString;

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Connect to ADOMD server with ADOMD connection object (optional)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public  override void AdomdConnect(AdomdConnection adomdConnection)
		{
			// Create an instance of the parameters class and hold it as an object.
			AdomdConnectObjectParameters methodParameters = new AdomdConnectObjectParameters();

			// Set up the parameters.
			methodParameters.AdomdConnection = adomdConnection;

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Disconnect from ADOMD server.
		/// </summary>
		public override void AdomdDisconnect()
		{
			// Create an instance of the parameters class and hold it as an object.
			AdomdDisconnectParameters methodParameters = new AdomdDisconnectParameters();

			// No parameters to set.
			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Connect to SQL.
		/// </summary>
		public override void SqlConnect( string sqlConnectString)
		{
			// Create an instance of the parameters class and hold it as an object.
			SqlConnectParameters methodParameters = new SqlConnectParameters();

			// Set up the parameters.
			methodParameters.SqlConnectString = sqlConnectString;

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Disconnect from SQL.
		/// </summary>
		public override void SqlDisconnect()
		{
			// Create an instance of the parameters class and hold it as an object.
			SqlDisconnectParameters methodParameters = new SqlDisconnectParameters();

			// No parameters to set.
			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		
		/// <summary>
		/// This tests the given ADOMD connect string on the method thread and returns the result
		/// set by base.TestADOMDCredentials.
		/// </summary>
		public override bool TestADOMDCredentials(string adomdConnectString)
		{
			// Create an instance of the parameters class and hold it as an object.
			TestADOMDCredentialsParameters methodParameters = new TestADOMDCredentialsParameters();

			// Set up the parameters.
			methodParameters.ADOMDConnectString	= adomdConnectString;
			
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}
	
		/// <summary>
		/// Create a new database based on the metadata tables.
		/// </summary>
        public override void CreateMpcModel(string databaseName, string databaseDescription, string datasourceConnectString)
        {
            // Create an instance of the parameters class and hold it as an object.
            CreateMpcModelParameters methodParameters = new CreateMpcModelParameters();

            // Set up the parameters.
            methodParameters.DatabaseName = databaseName;
            methodParameters.DatabaseDescription = databaseDescription;
            methodParameters.DatasourceConnectString = datasourceConnectString;

            // No return value.

            // Pass this object in to call the method on the other thread.
            CallMethodOnThread(methodParameters);
        }


		/// <summary>
		/// Create a new database based on the metadata tables.
		/// </summary>
        public override void CreateMpcModel(string databaseName, string databaseDescription, string datasourceConnectString, bool useExistingDatabase)
		{
			// Create an instance of the parameters class and hold it as an object.
			CreateMpcModelUseExistingParameters methodParameters = new CreateMpcModelUseExistingParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DatabaseDescription = databaseDescription;
			methodParameters.DatasourceConnectString = datasourceConnectString;
			methodParameters.UseExistingDatabase = useExistingDatabase;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}
		
		/// <summary>
		/// Create a new database based on the metadata tables.
		/// <param name="databaseName">DatabaseName</param>
		/// <param name="databaseDescription">DatabaseDescription</param> 
		/// <param name="datasourceConnectString">DatasourceConnectString</param> 
		/// <param name="useExistingDatabase">Use Existing DatabaseName</param>
		/// <param name="doSilently">DoSilently</param>
		/// </summary>
		public new void CreateMpcModel(string databaseName, string databaseDescription, string datasourceConnectString, bool useExistingDatabase, bool doSilently)
		{
			// Create an instance of the parameters class and hold it as an object.
			CreateMpcModelSilentParameters methodParameters = new CreateMpcModelSilentParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DatabaseDescription = databaseDescription;
			methodParameters.DatasourceConnectString = datasourceConnectString;
			methodParameters.UseExistingDatabase = useExistingDatabase;
			methodParameters.DoSilently = doSilently;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

        /// <summary>
        /// This overload takes a whole cube definition instead of a name and description. It is
        /// dispatched through CreateMpcModelCubeDefParameters.
        /// </summary>
        public new void CreateMpcModel(CubeDefModelData cubeDefModelData, string datasourceConnectString, bool useExistingDatabase, bool doSilently)
        {
            CreateMpcModelCubeDefParameters methodParameters = new CreateMpcModelCubeDefParameters();

            // Set up the parameters.
            methodParameters.CubeDefModelData = cubeDefModelData;
            methodParameters.DatasourceConnectString = datasourceConnectString;
            methodParameters.UseExistingDatabase = useExistingDatabase;
            methodParameters.DoSilently = doSilently;

            // Pass this object in to call the method on the other thread.
            CallMethodOnThread(methodParameters);
        }

		/// <summary>
		/// Update the MPC database from metadata.
		/// </summary>
	    public override void UpdateMpcDatabase( string databaseName, CubeDefinitionSyncOption cubeDefinitionSyncOptions, CubeDefinitionSyncOperation cubeDefinitionSyncOperation)
		{
			// Create an instance of the parameters class and hold it as an object.
			UpdateMpcDatabaseParameters methodParameters = new UpdateMpcDatabaseParameters();

			// Set up the parameters.
			methodParameters.databaseName = databaseName;
			methodParameters.CubeDefinitionSyncOptions = cubeDefinitionSyncOptions;
            methodParameters.CubeDefinitionSyncOperation = cubeDefinitionSyncOperation;

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}
		
		/// <summary>
		/// Delete the database.
		/// </summary>
		public override void DeleteMpcDatabase( string databaseName, bool deleteSQLDatabase)
		{
			// Create an instance of the parameters class and hold it as an object.
			DeleteMpcDatabaseParameters methodParameters = new DeleteMpcDatabaseParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DeleteSQLDatabase = deleteSQLDatabase;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Delete the database.
		/// </summary>
		public new void DeleteMpcDatabase( string databaseName, bool deleteSQLDatabase, bool doSilently)
		{
			// Create an instance of the parameters class and hold it as an object.
			DeleteMpcDatabaseSilentParameters methodParameters = new DeleteMpcDatabaseSilentParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DeleteSQLDatabase = deleteSQLDatabase;
			methodParameters.DoSilently = doSilently;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Delete All cubes belonging to this database.
		/// </summary>
		public override void DeleteMpcCubes( string databaseName, bool deleteSQLTables)
		{
			// Create an instance of the parameters class and hold it as an object.
			DeleteMpcCubesParameters methodParameters = new DeleteMpcCubesParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DeleteSQLTables = deleteSQLTables;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Delete All cubes belonging to this database.
		/// </summary>
		public new void DeleteMpcCubes( string databaseName, bool deleteSQLTables, bool doSilently)
		{
			// Create an instance of the parameters class and hold it as an object.
			DeleteMpcCubesSilentParameters methodParameters = new DeleteMpcCubesSilentParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DeleteSQLTables = deleteSQLTables;
			methodParameters.DoSilently = doSilently;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}


		/// <summary>
		/// Delete All cubes belonging to this model.
		/// </summary>
		/// <param name="databaseName">Database Name</param>
		/// <param name="modelName">Model Name</param>
		/// <param name="deleteSQLTables">Delete SQL tables</param>
		/// <param name="doSilently">Do Silently</param>
		public new void DeleteMpcCubes( string databaseName, string modelName, bool deleteSQLTables, bool doSilently)
		{
			// Create an instance of the parameters class and hold it as an object.
			DeleteMpcCubesModelSilentParameters methodParameters = new DeleteMpcCubesModelSilentParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.ModelName = modelName;
			methodParameters.DeleteSQLTables = deleteSQLTables;
			methodParameters.DoSilently = doSilently;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Process the whole model.
		/// </summary>
        public override void ProcessMpcModel(string databaseName, MpcProcessOption mpcProcessOptions, OlapProcessOption olapProcessOptions)
		{
			// Create an instance of the parameters class and hold it as an object.
			ProcessMpcModelParameters methodParameters = new ProcessMpcModelParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.MpcProcessOptions = mpcProcessOptions;
			methodParameters.OlapProcessOptions = olapProcessOptions;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Process a cube.
		/// </summary>
        public override void ProcessMpcCube(string databaseName, string cubeName, MpcProcessOption mpcProcessOptions, OlapProcessOption olapProcessOptions)
		{
			// Create an instance of the parameters class and hold it as an object.
			ProcessMpcCubeParameters methodParameters = new ProcessMpcCubeParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;
			methodParameters.MpcProcessOptions = mpcProcessOptions;
			methodParameters.OlapProcessOptions = olapProcessOptions;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Merge the writeback table for a server that does not
		/// automatically do it when destroying.
		/// </summary>
		public override void MergeWritebackTable(string databaseName, string cubeName, bool enableDisableWriteback)
		{
			// Create an instance of the parameters class and hold it as an object.
			MergeWritebackTableParameters methodParameters = new MergeWritebackTableParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;
			methodParameters.enableDisableWriteback = enableDisableWriteback;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Lock a database for the purposes of structural modification.
		/// </summary>
		public override void LockDatabase( string databaseName, LockType lockType)
		{
			// Create an instance of the parameters class and hold it as an object.
			LockDatabaseParameters methodParameters = new LockDatabaseParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.LockType = lockType;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Unlock a database.
		/// </summary>
		public override void UnlockDatabase( string databaseName)
		{
			// Create an instance of the parameters class and hold it as an object.
			UnlockDatabaseParameters methodParameters = new UnlockDatabaseParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Lock a cube for the purposes of structural modification.
		/// </summary>
		public override void LockCube( string databaseName, string cubeName, LockType lockType)
		{
			// Create an instance of the parameters class and hold it as an object.
			LockCubeParameters methodParameters = new LockCubeParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;
			methodParameters.LockType = lockType;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Unlock a cube.
		/// </summary>
		public override void UnlockCube( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			UnlockCubeParameters methodParameters = new UnlockCubeParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Lock a dimension for the purposes of structural modification.
		/// </summary>
		public override void LockDimension( string databaseName, string dimensionName, LockType lockType)
		{
			// Create an instance of the parameters class and hold it as an object.
			LockDimensionParameters methodParameters = new LockDimensionParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DimensionName = dimensionName;
			methodParameters.LockType = lockType;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Lock a dimension for the purposes of structural modification.
		/// </summary>
		public new void LockDimension( string databaseName, string cubeName, string dimensionName, LockType lockType)
		{
			// Create an instance of the parameters class and hold it as an object.
			LockDimensionPrivateParameters methodParameters = new LockDimensionPrivateParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;
			methodParameters.DimensionName = dimensionName;
			methodParameters.LockType = lockType;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Unlock a dimension.
		/// </summary>
		public override void UnlockDimension( string databaseName, string dimensionName)
		{
			// Create an instance of the parameters class and hold it as an object.
			UnlockDimensionParameters methodParameters = new UnlockDimensionParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.DimensionName = dimensionName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Unlock a dimension.
		/// </summary>
		public new void UnlockDimension( string databaseName, string cubeName, string dimensionName)
		{
			// Create an instance of the parameters class and hold it as an object.
			UnlockDimensionPrivateParameters methodParameters = new UnlockDimensionPrivateParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;
			methodParameters.DimensionName = dimensionName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Enable writeback for a cube.
		/// </summary>
		public override void EnableWriteback( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			EnableWritebackParameters methodParameters = new EnableWritebackParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Disable writeback for a cube.
		/// </summary>
		public override void DisableWriteback( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			DisableWritebackParameters methodParameters = new DisableWritebackParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Check to see if writeback is enabled for a cube.
		/// </summary>
		public override bool IsWritebackEnabled( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			IsWritebackEnabledParameters methodParameters = new IsWritebackEnabledParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		/// <summary>
		/// Get a list of databases.
		/// </summary>
		public override System.Collections.Generic.List<DatabaseData> GetDatabases()
		{
			// Create an instance of the parameters class and hold it as an object.
			GetDatabasesParameters methodParameters = new GetDatabasesParameters();

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		/// <summary>
		/// Get a list of cubes in a database.
		/// </summary>
		public override System.Collections.Generic.List<CubeData> GetCubes( string databaseName)
		{
			// Create an instance of the parameters class and hold it as an object.
			GetCubesParameters methodParameters = new GetCubesParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}
		
		/// <summary>
		/// Get a list of dimensions in a cube.
		/// </summary>
		public override System.Collections.Generic.List<DimensionData> GetDimensions( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			GetDimensionsParameters methodParameters = new GetDimensionsParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		/// <summary>
		/// Get a database connect string.
		/// </summary>
		public override string GetMpcDatabaseConnectString( string databaseName)
		{
			// Create an instance of the parameters class and hold it as an object.
			GetMpcDatabaseConnectStringParameters methodParameters = new GetMpcDatabaseConnectStringParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		/// <summary>
		/// Update a database connect string.
		/// </summary>
		public new void UpdateMpcDatabaseConnectString( string databaseName, string connectionString)
		{
			// Create an instance of the parameters class and hold it as an object.
			UpdateMpcDatabaseConnectStringParameters methodParameters = new UpdateMpcDatabaseConnectStringParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.ConnectionString = connectionString;

			// No return value.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Get a cube connect string.
		/// </summary>
		public override string GetCubeConnectString( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			GetCubeConnectStringParameters methodParameters = new GetCubeConnectStringParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		/// <summary>
		/// Check to see if processing is allowed for this user.
		/// </summary>
		public override bool CanProcessDatabase( string olapConnectString, string databaseName, IPrincipal user)
		{
			// Create an instance of the parameters class and hold it as an object.
			CanProcessDatabaseParameters methodParameters = new CanProcessDatabaseParameters();

			// Set up the parameters.
			methodParameters.OlapConnectString	= olapConnectString;
			methodParameters.DatabaseName		= databaseName;
			methodParameters.User				= user;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		
		/// <summary>
		/// Clear the cube data in the DataSource.
		/// </summary>
		public override void RecreateDatasourceCube( string databaseName)
		{
			// Create an instance of the parameters class and hold it as an object.
			RecreateDatasourceCubeParameters methodParameters = new RecreateDatasourceCubeParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;

			// No return value.

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		/// <summary>
		/// Check to see if the cube has been processed.
		/// </summary>
		public override bool IsCubeProcessed( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			IsCubeProcessedParameters methodParameters = new IsCubeProcessedParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}
		
		/// <summary>
		/// Get the time the cube was last processed.
		/// </summary>
		public override DateTime GetCubeLastProcessTime( string databaseName, string cubeName)
		{
			// Create an instance of the parameters class and hold it as an object.
			GetCubeLastProcessTimeParameters methodParameters = new GetCubeLastProcessTimeParameters();

			// Set up the parameters.
			methodParameters.DatabaseName = databaseName;
			methodParameters.CubeName = cubeName;

			// Return value set in parameters object.
			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);

			// Return anything returned from the call.
			return methodParameters.ReturnValue;
		}

		/// <summary>
		/// Modify the structure of a dimension.
		/// </summary>
        public override void ModifyStructure(string databaseName, string cubeName, string dimensionName, System.Collections.Generic.List<ModifyMemberData> modifyMemberList)
        {
            // Create an instance of the parameters class and hold it as an object.
            ModifyStructureParameters methodParameters = new ModifyStructureParameters();

            // Set up the parameters.
            methodParameters.DatabaseName = databaseName;
            methodParameters.CubeName = cubeName;
            methodParameters.DimensionName = dimensionName;
            methodParameters.ModifyMemberList = modifyMemberList;

            // No return value.

            // Pass this object in to call the method on the other thread.
            CallMethodOnThread(methodParameters);
        }

		/// <summary>
		/// Modify the structure of a dimension for a given OLAP server version.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public new void ModifyStructure(string databaseName, string cubeName, string dimensionName, System.Collections.Generic.List<ModifyMemberData> modifyMemberList, OlapServerVersion olapServerVersion)
        {
            // Create an instance of the parameters class and hold it as an object.
            ModifyStructureNoDsoParameters methodParameters = new ModifyStructureNoDsoParameters();

            // Set up the parameters.
            methodParameters.DatabaseName = databaseName;
            methodParameters.CubeName = cubeName;
            methodParameters.DimensionName = dimensionName;
            methodParameters.ModifyMemberList = modifyMemberList;
            methodParameters.OlapServerVersion = olapServerVersion;

            // No return value.

            // Pass this object in to call the method on the other thread.
            CallMethodOnThread(methodParameters);
        }

		/// <summary>
		/// Initialize the cube definition table names.
		/// </summary>
		public override void InitializeCubeDefinitionTableNames()
		{
			// Create an instance of the parameters class and hold it as an object.
			InitializeCubeDefinitionTableNamesParameters methodParameters = new InitializeCubeDefinitionTableNamesParameters();

			// Pass this object in to call the method on the other thread.
			CallMethodOnThread(methodParameters);
		}

		#endregion // Methods which correspond to the base class methods.

		#region Methods to marshall calls

		/// <summary>
		/// Impersonate the requested user.
		/// </summary>
		private void ImpersonateUser()
		{
			// If we have been given a user then try and use it - if not use the default Windows Identity.
			if ( string.IsNullOrEmpty(_impersonateUser) )
			{
				// Use the default Windows Identity found at construction.
				_impersonatedIdentity.Impersonate();
			}
			else
			{
				// Use the user setup to remove russian doll problems with calling the MSAS2005 DLLs.
				Ixritra.PM.Security.ImpersonateUser impersonateUser = new Ixritra.PM.Security.ImpersonateUser(_impersonateUser, _impersonateDomain, _impersonatePassword);
				// A named account is used when one was given to the constructor. An empty or null
				// user name falls back to the identity captured in StartMethodThread.
				impersonateUser.Impersonate();
			}
		}

		/// <summary>
		/// Start the secondary (method) thread in isolation from the remoting singleton thread.
		/// Start the new thread and ensure the thread is up and running before returning to the caller.
		/// This function should only ever be called once at the start of the method thread.
		/// </summary>
		private void StartMethodThread()
		{
			// Note the current Windows Identity for use by the secondary thread.
			_impersonatedIdentity = WindowsIdentity.GetCurrent();

			// Ensure we have not already been called.
			if ( _methodThread != null )
			{
				// A second start would replace the thread reference and leave the first thread
				// blocked forever on _callMethodThreadEvent.
				throw new InvalidOperationException("The method thread has already been started.");
			}

			// Create the method thread as STA.
			TraceFormat.Verbose("Preparing to start secondary thread.", "OlapServer");
			// All COM work for this instance runs on this one thread, so objects created on it
			// stay in its single-threaded apartment; calls are handed over through
			// _methodParameters and the two AutoResetEvents instead of running on the caller's
			// thread.
			_methodThread = new Thread(new ThreadStart(this.MethodThreadProc));
			// The apartment state has to be set before Start; once the thread is running it can no
			// longer be changed to STA.
			_methodThread.SetApartmentState(ApartmentState.STA);

			// The secondary thread does not inherit the remoting thread impersonated identity
			// it inherits the process identity - this impersonation is overriden using the
			// RevertToSelf as called here (this ensures the right process is using the right
			// identity on the web server owner all within the remoting singleton thread).
			TraceFormat.Verbose("Reverting to self before starting secondary thread.", "OlapServer");
			// The new thread picks up the process token and not the caller's impersonation.
			// Reverting here means the thread starts from a known identity and then sets its own
			// identity in ImpersonateUser. The caller's identity is restored after Start.
			Ixritra.PM.Security.ImpersonateUser.RevertToSelf();
			
			// Start the secondary thread.
			TraceFormat.Verbose("Starting secondary thread.", "OlapServer");
			_methodThread.Start();

			// Can now impersonate the web client object.
			TraceFormat.Verbose("Re-impersonating user.", "OlapServer");
			// This restores the identity the caller had when StartMethodThread was entered. It was
			// saved in _impersonatedIdentity before the revert above.
			_impersonatedIdentity.Impersonate();
		}

		/// <summary>
		/// Method called to call the invoke method on the secondary (method) thread.
		/// This should set up the method parameters. This means we can easily add new methods.
		/// </summary>
		private void CallMethodOnThread(object parameters)
		{
			// Ensure we have something to call.
			if ( parameters == null )
			{
				// A null request would wake the method thread with nothing to run.
				throw new ArgumentNullException("parameters", "No parameters for the method call were specified.");
			}

			// Ensure we have a thread.
			if ( _methodThread == null )
			{
				// _methodThread is set to null by Dispose(bool), so any call made after Dispose
				// fails here instead of waiting on a thread that has exited.
				throw new InvalidOperationException("Cannot call methods after destroying the thread.");
			}

			// The method thread has ended after a failure, so report that failure instead of waiting.
			if ( _endThread && _threadException != null )
			{
				throw _threadException;
			}

			// Pass in the parameters we want to use.
			_methodParameters = parameters;

			// Use the (free running thread sprung at construction) to make the call.
			_callMethodThreadEvent.Set();

			// Block waiting for the return of function on the other thread.
			_methodDoneThreadEvent.WaitOne();

			// Pass across any exception.
			if ( _threadException != null )
			{
				// The exception object is rethrown by "throw" on this thread, so its stack trace
				// is replaced from this point on. The trace call above keeps the original details
				// in the log.
				TraceFormat.Exception("An exception occurred on the secondary thread.", _threadException);
				throw _threadException;
			}
		}

		#region ManagementThread method and primitive class

		#region ManagementThread method

		/// <summary>
		/// Both events are auto-reset. Each Set releases exactly one WaitOne, which pairs one
		/// request with one completion. If a second Set arrives before the matching wait, it merges
		/// with the first.
		/// </summary>
		private AutoResetEvent _callMethodThreadEvent = new AutoResetEvent(false);
		private AutoResetEvent _methodDoneThreadEvent = new AutoResetEvent(false);

		/// <summary>
		/// This manages the identity of the method thread.
		/// </summary>
		private void MethodThreadProc()
		{
			// The outer catch records a failure during impersonation or in the loop itself. The
			// finally then releases any caller blocked in WaitOne, so a caller is not left waiting
			// for a thread that has died.
			try
			{
				// We start off with the default process identity for the host environment.
				// This can change when a secondary thread is impersonated using the separate classes.
				// We also display the thread Identity which is different to the CurrentIdentity.
				TraceFormat.Info("Secondary thread running with CurrentPrincipal as [" + Thread.CurrentPrincipal.Identity.Name + "] before impersonation.", "OlapServer");
				// The thread principal and the Windows token can differ, so both are logged before
				// impersonation and again after it.
				TraceFormat.Info("Secondary thread running with WindowsIdentity as  [" + WindowsIdentity.GetCurrent().Name + "] before impersonation.", "OlapServer");

				// The impersonation we use here to revert the thread back to the Windows
				// Identity determined by the remoting singleton thread.
				ImpersonateUser();
				// This runs after the token impersonation above, so the COM client impersonation
				// sits on top of the identity the thread already has.
				Ixritra.PM.Security.ImpersonateUser.CoImpersonateClient();

				TraceFormat.Info("Secondary thread running with CurrentPrincipal as [" + Thread.CurrentPrincipal.Identity.Name + "] after impersonation.", "OlapServer");
				TraceFormat.Info("Secondary thread running with WindowsIdentity as  [" + WindowsIdentity.GetCurrent().Name + "] after impersonation.", "OlapServer");

				// Go around in a loop till the server signals that it should stop.
				// Keeps the apartment thread available and alive to a given object.
				for( ; !_endThread; )
				{
					// Wait till signalled to call a method.
					_callMethodThreadEvent.WaitOne();

					// Ensure we are not exiting.
					if ( !_endThread )
					{
						// Any exception is caught here and passed back to the calling thread.
						try
						{
							// Only one call is in flight at a time. The caller blocks on
							// _methodDoneThreadEvent until this thread sets it, so
							// _methodParameters and _threadException are never written by both
							// threads during a call.
							CallMethod();
						}
						catch ( Exception exception )
						{
							// Keep the exception to pass it back to the server thread so we can return or show a rich error message in the application.
							// We are waiting for an event and so really should only ever get one exception back per call.
							_threadException = exception;
						}

						// Here we know that the method invocation was complete. Could have had an exception.
						// We are waiting for an event and so really should only ever get one call in ... one out etc.
						_methodDoneThreadEvent.Set();
					}
				}
			}
			catch ( Exception exception )
			{
				// We are waiting for an event and so really should only ever get one exception back per call.
				_threadException = exception;
				_endThread = true;
			}
			finally
			{
				// Signal completion, no matter how.
				_methodDoneThreadEvent.Set();

				// Unimpersonate ourselves so the thread ends correctly.
				Ixritra.PM.Security.ImpersonateUser.CoRevertToSelf();
				// The COM impersonation is undone first and the thread token second, which is the
				// reverse of the order in which they were set up.
				Ixritra.PM.Security.ImpersonateUser.RevertToSelf();
				TraceFormat.Verbose("Secondary thread exiting.", "OlapServer");
			}
		}

		#endregion // ManagementThread method

		#region Methods to call the actual methods using the parameter objects

		/// <summary>
		/// Call the method specified with the parameters passed.
		/// This relies on the type of parameters class.
		/// </summary>
		private void CallMethod()
		{
			// Ensure we have some parameters.
			if ( _methodParameters == null )
			{
				// This only fires when the loop is woken without parameters having been set.
				// CallMethodOnThread always assigns them before it signals.
				throw new ArgumentNullException("this._methodParameters", "No parameters for the method call were specified.");
			}

			// Reset any previous exception.
			_threadException = null;

			// Get the type of the parameters class.
			string className = _methodParameters.GetType().Name;
			// Dispatch is by the simple type name, so every parameter class needs its own case
			// here. Renaming a class without updating its case sends the call to the default
			// branch, which throws.
			switch ( className )
			{
				case "DisposeParameters":
				{
					DisposeParameters parameters = (DisposeParameters)_methodParameters;
					// base.Dispose runs on this thread so that the COM objects are released inside
					// the apartment that created them.
					base.Dispose();
					break;
				}
				case "OlapConnectParameters":
				{
					OlapConnectParameters parameters = (OlapConnectParameters)_methodParameters;
					base.OlapConnect(parameters.OlapConnectString);
					break;
				}
				case "OlapConnectServerTypeParameters":
				{
					OlapConnectServerTypeParameters parameters = (OlapConnectServerTypeParameters)_methodParameters;
					base.OlapConnect(parameters.OlapConnectString, parameters.OlapServerType);
					break;
				}
				case "OlapDisconnectParameters":
				{
					OlapDisconnectParameters parameters = (OlapDisconnectParameters)_methodParameters;
					base.OlapDisconnect();
					break;
				}
				case "AdomdConnectParameters":
				{
					AdomdConnectParameters parameters = (AdomdConnectParameters)_methodParameters;
					base.AdomdConnect(parameters.AdomdConnectString);
					break;
				}
				case "AdomdConnectObjectParameters":
				{
					AdomdConnectObjectParameters parameters = (AdomdConnectObjectParameters)this._methodParameters;
					base.AdomdConnect(parameters.AdomdConnection);
					break;
				}
				case "AdomdDisconnectParameters":
				{
					AdomdDisconnectParameters parameters = (AdomdDisconnectParameters)_methodParameters;
					base.AdomdDisconnect();
					break;
				}
				case "SqlConnectParameters":
				{
					SqlConnectParameters parameters = (SqlConnectParameters)_methodParameters;
					base.SqlConnect(parameters.SqlConnectString);
					break;
				}
				case "SqlDisconnectParameters":
				{
					SqlDisconnectParameters parameters = (SqlDisconnectParameters)_methodParameters;
					base.SqlDisconnect();
					break;
				}
				case "TestADOMDCredentialsParameters":
				{
					TestADOMDCredentialsParameters parameters = (TestADOMDCredentialsParameters)_methodParameters;
					// Return values travel back in the parameter object. The caller reads
					// ReturnValue only after the done event fires, so it sees the value written
					// here.
					parameters.ReturnValue = base.TestADOMDCredentials(parameters.ADOMDConnectString);
					break;
				}
				case "CreateMpcModelParameters":
				{
					CreateMpcModelParameters parameters = (CreateMpcModelParameters)_methodParameters;
                    base.CreateMpcModel(parameters.DatabaseName, parameters.DatabaseDescription, parameters.DatasourceConnectString);
					break;
				}
				case "CreateMpcModelUseExistingParameters":
				{
					CreateMpcModelUseExistingParameters parameters = (CreateMpcModelUseExistingParameters)this._methodParameters;
                    base.CreateMpcModel(parameters.DatabaseName, parameters.DatabaseDescription, parameters.DatasourceConnectString, parameters.UseExistingDatabase);
					break;
				}
				case "CreateMpcModelSilentParameters":
				{
					CreateMpcModelSilentParameters parameters = (CreateMpcModelSilentParameters)_methodParameters;
					base.CreateMpcModel(parameters.DatabaseName, parameters.DatabaseDescription, parameters.DatasourceConnectString, parameters.UseExistingDatabase, parameters.DoSilently);
					break;
				}
                // This case has no braces and uses a different variable name because the case
                // blocks around it each declare a local called "parameters".
                case "CreateMpcModelCubeDefParameters":
                    CreateMpcModelCubeDefParameters textParserParameters = (CreateMpcModelCubeDefParameters)_methodParameters;
                    base.CreateMpcModel(textParserParameters.CubeDefModelData, textParserParameters.DatasourceConnectString, textParserParameters.UseExistingDatabase, textParserParameters.DoSilently);
                    break;
				case "UpdateMpcDatabaseParameters":
				{
					UpdateMpcDatabaseParameters parameters = (UpdateMpcDatabaseParameters)this._methodParameters;
                    base.UpdateMpcDatabase(parameters.databaseName, parameters.CubeDefinitionSyncOptions, parameters.CubeDefinitionSyncOperation);
					break;
				}
				case "DeleteMpcDatabaseParameters":
				{
					DeleteMpcDatabaseParameters parameters = (DeleteMpcDatabaseParameters)this._methodParameters;
					base.DeleteMpcDatabase(parameters.DatabaseName, parameters.DeleteSQLDatabase);
					break;
				}
				case "DeleteMpcDatabaseSilentParameters":
				{
					DeleteMpcDatabaseSilentParameters parameters = (DeleteMpcDatabaseSilentParameters)this._methodParameters;
					base.DeleteMpcDatabase(parameters.DatabaseName, parameters.DeleteSQLDatabase, parameters.DoSilently);
					break;
				}
				case "DeleteMpcCubesParameters":
				{
					DeleteMpcCubesParameters parameters = (DeleteMpcCubesParameters)this._methodParameters;
					base.DeleteMpcCubes(parameters.DatabaseName, parameters.DeleteSQLTables);
					break;
				}
				case "DeleteMpcCubesSilentParameters":
				{
					DeleteMpcCubesSilentParameters parameters = (DeleteMpcCubesSilentParameters)this._methodParameters;
					base.DeleteMpcCubes(parameters.DatabaseName, parameters.DeleteSQLTables, parameters.DoSilently);
					break;
				}
				case "DeleteMpcCubesModelSilentParameters":
				{
					DeleteMpcCubesModelSilentParameters parameters = (DeleteMpcCubesModelSilentParameters)this._methodParameters;
					base.DeleteMpcCubes(parameters.DatabaseName, parameters.ModelName, parameters.DeleteSQLTables, parameters.DoSilently);
					break;
				}
				case "ProcessMpcModelParameters":
				{
					ProcessMpcModelParameters parameters = (ProcessMpcModelParameters)this._methodParameters;
					base.ProcessMpcModel(parameters.DatabaseName, parameters.MpcProcessOptions, parameters.OlapProcessOptions);
					break;
				}
				case "ProcessMpcCubeParameters":
				{
					ProcessMpcCubeParameters parameters = (ProcessMpcCubeParameters)this._methodParameters;
					base.ProcessMpcCube(parameters.DatabaseName, parameters.CubeName, parameters.MpcProcessOptions, parameters.OlapProcessOptions);
					break;
				}
				case "MergeWritebackTableParameters":
				{
					MergeWritebackTableParameters parameters = (MergeWritebackTableParameters)this._methodParameters;
					base.MergeWritebackTable(parameters.DatabaseName, parameters.CubeName, parameters.enableDisableWriteback);
					break;
				}
				case "LockDatabaseParameters":
				{
					LockDatabaseParameters parameters = (LockDatabaseParameters)this._methodParameters;
					base.LockDatabase(parameters.DatabaseName, parameters.LockType);
					break;
				}
				case "UnlockDatabaseParameters":
				{
					UnlockDatabaseParameters parameters = (UnlockDatabaseParameters)_methodParameters;
					base.UnlockDatabase(parameters.DatabaseName);
					break;
				}
				case "LockCubeParameters":
				{
					LockCubeParameters parameters = (LockCubeParameters)_methodParameters;
					base.LockCube(parameters.DatabaseName, parameters.CubeName, parameters.LockType);
					break;
				}
				case "UnlockCubeParameters":
				{
					UnlockCubeParameters parameters = (UnlockCubeParameters)_methodParameters;
					base.UnlockCube(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "LockDimensionParameters":
				{
					LockDimensionParameters parameters = (LockDimensionParameters)_methodParameters;
					base.LockDimension(parameters.DatabaseName, parameters.DimensionName, parameters.LockType);
					break;
				}
				case "LockDimensionPrivateParameters":
				{
					LockDimensionPrivateParameters parameters = (LockDimensionPrivateParameters)_methodParameters;
					base.LockDimension(parameters.DatabaseName, parameters.CubeName, parameters.DimensionName, parameters.LockType);
					break;
				}
				case "UnlockDimensionParameters":
				{
					UnlockDimensionParameters parameters = (UnlockDimensionParameters)_methodParameters;
					base.UnlockDimension(parameters.DatabaseName, parameters.DimensionName);
					break;
				}
				case "UnlockDimensionPrivateParameters":
				{
					UnlockDimensionPrivateParameters parameters = (UnlockDimensionPrivateParameters)_methodParameters;
					base.UnlockDimension(parameters.DatabaseName, parameters.CubeName, parameters.DimensionName);
					break;
				}
				case "EnableWritebackParameters":
				{
					EnableWritebackParameters parameters = (EnableWritebackParameters)_methodParameters;
					base.EnableWriteback(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "DisableWritebackParameters":
				{
					DisableWritebackParameters parameters = (DisableWritebackParameters)_methodParameters;
					base.DisableWriteback(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "IsWritebackEnabledParameters":
				{
					IsWritebackEnabledParameters parameters = (IsWritebackEnabledParameters)_methodParameters;
					parameters.ReturnValue = base.IsWritebackEnabled(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "GetDatabasesParameters":
				{
					GetDatabasesParameters parameters = (GetDatabasesParameters)_methodParameters;
					parameters.ReturnValue = base.GetDatabases();
					break;
				}
				case "GetCubesParameters":
				{
					GetCubesParameters parameters = (GetCubesParameters)_methodParameters;
					parameters.ReturnValue = base.GetCubes(parameters.DatabaseName);
					break;
				}
				case "GetDimensionsParameters":
				{
					GetDimensionsParameters parameters = (GetDimensionsParameters)_methodParameters;
					parameters.ReturnValue = base.GetDimensions(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "GetMpcDatabaseConnectStringParameters":
				{
					GetMpcDatabaseConnectStringParameters parameters = (GetMpcDatabaseConnectStringParameters)_methodParameters;
					parameters.ReturnValue = base.GetMpcDatabaseConnectString(parameters.DatabaseName);
					break;
				}
				case "UpdateMpcDatabaseConnectStringParameters":
				{
					UpdateMpcDatabaseConnectStringParameters parameters = (UpdateMpcDatabaseConnectStringParameters)_methodParameters;
					base.UpdateMpcDatabaseConnectString(parameters.DatabaseName, parameters.ConnectionString);
					break;
				}
				case "GetCubeConnectStringParameters":
				{
					GetCubeConnectStringParameters parameters = (GetCubeConnectStringParameters)_methodParameters;
					parameters.ReturnValue = base.GetCubeConnectString(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "CanProcessDatabaseParameters":
				{
					CanProcessDatabaseParameters parameters = (CanProcessDatabaseParameters)_methodParameters;
					parameters.ReturnValue = base.CanProcessDatabase(parameters.OlapConnectString, parameters.DatabaseName, parameters.User);
					break;
				}
				case "RecreateDatasourceCubeParameters":
				{
					RecreateDatasourceCubeParameters parameters = (RecreateDatasourceCubeParameters)_methodParameters;
					base.RecreateDatasourceCube(parameters.DatabaseName);
					break;
				}
				case "IsCubeProcessedParameters":
				{
					IsCubeProcessedParameters parameters = (IsCubeProcessedParameters)_methodParameters;
					parameters.ReturnValue = base.IsCubeProcessed(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "GetCubeLastProcessTimeParameters":
				{
					GetCubeLastProcessTimeParameters parameters = (GetCubeLastProcessTimeParameters)_methodParameters;
					parameters.ReturnValue = base.GetCubeLastProcessTime(parameters.DatabaseName, parameters.CubeName);
					break;
				}
				case "ModifyStructureParameters":
				{
					ModifyStructureParameters parameters = (ModifyStructureParameters)_methodParameters;
					base.ModifyStructure(parameters.DatabaseName, parameters.CubeName, parameters.DimensionName, parameters.ModifyMemberList);
					break;
				}
				case "ModifyStructureNoDsoParameters":
				{
					ModifyStructureNoDsoParameters parameters = (ModifyStructureNoDsoParameters)_methodParameters;
					base.ModifyStructure(parameters.DatabaseName, parameters.CubeName, parameters.DimensionName, parameters.ModifyMemberList, parameters.OlapServerVersion);
					break;
				}
				case "InitializeCubeDefinitionTableNamesParameters":
				{
					InitializeCubeDefinitionTableNamesParameters parameters = (InitializeCubeDefinitionTableNamesParameters)_methodParameters;
					base.InitializeCubeDefinitionTableNames();
					break;
				}
				default:
				{
					// This exception is caught by the method thread and rethrown on the calling
					// thread by CallMethodOnThread.
					throw new InvalidOperationException("An unexpected parameter class of [" + className + "] was encountered.");
				}
			}
		}

		#endregion Methods to call the actual methods using the parameter objects

		#region Method parameter classes

		// Dispose
		private class DisposeParameters
		{
		}

		// OlapConnect
		private class OlapConnectParameters
		{
			// Parameters
			public string OlapConnectString;
		}

		// OlapConnect
		private class OlapConnectServerTypeParameters
		{
			// Parameters
			public string OlapConnectString;
			public OlapServerType OlapServerType;
		}

		// OlapDisconnect
		private class OlapDisconnectParameters
		{
		}

		// AdomdConnect
		private class AdomdConnectParameters
		{
			// Parameters
			public string AdomdConnectString;
		}

		// AdomdConnect
		private class AdomdConnectObjectParameters
		{
			// Parameters
			public AdomdConnection AdomdConnection;
		}

		// AdomdDisconnect
		private class AdomdDisconnectParameters
		{
		}

		// SqlConnect
		private class SqlConnectParameters
		{
			// Parameters
			public string SqlConnectString;
		}

		// SqlDisconnect
		private class SqlDisconnectParameters
		{
		}

		// TestADOMDCredentials
		private class TestADOMDCredentialsParameters
		{
			// Parameters
			public string ADOMDConnectString;

			// Return
			public bool ReturnValue;

		}

		// CreateMpcModel
		private class CreateMpcModelParameters
		{
			// Parameters
			public string DatabaseName;
			public string DatabaseDescription;
			public string DatasourceConnectString;
		}

		// CreateMpcModel
		private class CreateMpcModelUseExistingParameters
		{
			// Parameters
			public string DatabaseName;
			public string DatabaseDescription;
			public string DatasourceConnectString;
			public bool UseExistingDatabase;
		}

		// CreateMpcModel
		private class CreateMpcModelSilentParameters
		{
			// Parameters
			public string DatabaseName;
			public string DatabaseDescription;
			public string DatasourceConnectString;
			public bool UseExistingDatabase;
			public bool DoSilently;
		}

        // CreateMpcModel
		private class CreateMpcModelCubeDefParameters
		{
			// Parameters
			public CubeDefModelData CubeDefModelData;
			public string DatasourceConnectString;
			public bool UseExistingDatabase;
            public bool DoSilently;
		}
        
        // UpdateMpcDatabase
		private class UpdateMpcDatabaseParameters
		{
			// Parameters
			public string databaseName;
			public CubeDefinitionSyncOption CubeDefinitionSyncOptions;
            public CubeDefinitionSyncOperation CubeDefinitionSyncOperation;
		}

		// DeleteMpcDatabase
		private class DeleteMpcDatabaseParameters
		{
			// Parameters
			public string DatabaseName;
			public bool DeleteSQLDatabase;
		}

		// DeleteMpcDatabase
		private class DeleteMpcDatabaseSilentParameters
		{
			// Parameters
			public string DatabaseName;
			public bool DeleteSQLDatabase;
			public bool DoSilently;
		}

		// DeleteMpcCubes
		private class DeleteMpcCubesParameters
		{
			// Parameters
			public string DatabaseName;
			public bool DeleteSQLTables;
		}

		// DeleteMpcCubes
		private class DeleteMpcCubesSilentParameters
		{
			// Parameters
			public string DatabaseName;
			public bool DeleteSQLTables;
			public bool DoSilently;
		}

		// DeleteMpcCubes
		private class DeleteMpcCubesModelSilentParameters
		{
			// Parameters
			public string DatabaseName;
			public string ModelName;
			public bool DeleteSQLTables;
			public bool DoSilently;
		}

		// ProcessMpcModel
		private class ProcessMpcModelParameters
		{
			// Parameters
			public string DatabaseName;
			public MpcProcessOption MpcProcessOptions;
			public OlapProcessOption OlapProcessOptions;
		}

		// ProcessMpcCube
		private class ProcessMpcCubeParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
			public MpcProcessOption MpcProcessOptions;
			public OlapProcessOption OlapProcessOptions;
		}

		// MergeWritebackTable
		private class MergeWritebackTableParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
			public bool enableDisableWriteback;
		}

		// LockDatabase
		private class LockDatabaseParameters
		{
			// Parameters
			public string DatabaseName;
			public LockType LockType;
		}

		// UnlockDatabase
		private class UnlockDatabaseParameters
		{
			// Parameters
			public string DatabaseName;
		}

		// LockCube
		private class LockCubeParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
			public LockType LockType;
		}

		// UnlockCube
		private class UnlockCubeParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
		}

		// LockDimension
		private class LockDimensionParameters
		{
			// Parameters
			public string DatabaseName;
			public string DimensionName;
			public LockType LockType;
		}

		// LockDimension
		private class LockDimensionPrivateParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
			public string DimensionName;
			public LockType LockType;
		}

		// UnlockDimension
		private class UnlockDimensionParameters
		{
			// Parameters
			public string DatabaseName;
			public string DimensionName;
		}

		// UnlockDimension
		private class UnlockDimensionPrivateParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
			public string DimensionName;
		}

		// EnableWriteback
		private class EnableWritebackParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
		}

		// DisableWriteback
		private class DisableWritebackParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;
		}

		// IsWritebackEnabled
		private class IsWritebackEnabledParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;

			// Return
			public bool ReturnValue;

		}

		// GetDatabases
		private class GetDatabasesParameters
		{
			// Return
			public System.Collections.Generic.List<DatabaseData> ReturnValue;

		}

		// GetCubes
		private class GetCubesParameters
		{
			// Parameters
			public string DatabaseName;

			// Return
			public System.Collections.Generic.List<CubeData> ReturnValue;

		}

		// GetDimensions
		private class GetDimensionsParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;

			// Return
			public System.Collections.Generic.List<DimensionData> ReturnValue;

		}

		// GetMpcDatabaseConnectString
		private class GetMpcDatabaseConnectStringParameters
		{
			// Parameters
			public string DatabaseName;

			// Return
			public string ReturnValue;

		}

		// UpdateMpcDatabaseConnectString
		private class UpdateMpcDatabaseConnectStringParameters
		{
			// Parameters
			public string DatabaseName;
			public string ConnectionString;
		}

		// GetCubeConnectString
		private class GetCubeConnectStringParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;

			// Return
			public string ReturnValue;

		}

		// CanProcessDatabase
		private class CanProcessDatabaseParameters
		{
			// Parameters
			public string OlapConnectString;
			public string DatabaseName;
			public IPrincipal User;

			// Return
			public bool ReturnValue;

		}

		// RecreateDatasourceCube
		private class RecreateDatasourceCubeParameters
		{
			// Parameters
			public string DatabaseName;
		}

		// IsCubeProcessed
		private class IsCubeProcessedParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;

			// Return
			public bool ReturnValue;

		}

		// GetCubeLastProcessTime
		private class GetCubeLastProcessTimeParameters
		{
			// Parameters
			public string DatabaseName;
			public string CubeName;

			// Return
			public DateTime ReturnValue;

		}

        // ModifyStructure
        private class ModifyStructureParameters
        {
            // Parameters
            public string DatabaseName;
            public string CubeName;
            public string DimensionName;
            public System.Collections.Generic.List<ModifyMemberData> ModifyMemberList;
        }

        // ModifyStructure
        private class ModifyStructureNoDsoParameters
        {
            // Parameters
            public string DatabaseName;
            public string CubeName;
            public string DimensionName;
            public System.Collections.Generic.List<ModifyMemberData> ModifyMemberList;
            public OlapServerVersion OlapServerVersion;
        }

		// InitializeCubeDefinitionTableNames
		private class InitializeCubeDefinitionTableNamesParameters
		{
		}

		#endregion // Method parameter classes

		#endregion // ManagementThread method and primitive class

		#endregion Methods to marshall calls
	}

	#endregion // OlapServerSta class
}
