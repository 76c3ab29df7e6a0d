/*
 * Serves the model metadata held on the Olap server through a shared admin tools object in
 * _olapTools: listing databases, cubes and dimensions, reading and updating data source connect
 * strings, checking processing state and rights, and rebuilding the "Datasource" cube. Most public
 * methods call InitializeMethodCache, check their arguments, require a live connection through
 * ValidateConnected and set _olapTools.DatabaseName before delegating. Because of that, the
 * current database on the shared object is whatever the last call set. Tools objects come from
 * GetOlapToolsObject, which for AS tries AMO and then DSO and remembers which one worked for each
 * connect string, or builds one from a loaded class factory for Alea. Structure edits and
 * dimension type lookups go through an OlapClientTools chosen by the admin object's runtime type,
 * which needs either the SQL cube definition connection or the ADOMD connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using Ixritra.PM;
using Ixritra.PM.Database;
using Ixritra.PM.Database.Generic;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Olap
{
	#region public class OlapServer

	/// <summary>
	/// This class is responsible for managing the modelling data on the Olap server, including the cube definition tables.
	/// </summary>
	public partial class OlapServer : IDisposable
	{
		#region --------------- Public Members ---------------

		/// <summary>
		/// Copies only Name and Description of each database reported by the connected tools
		/// object; a server with no databases yields an empty list. Only the Olap connection is
		/// required, not ADOMD or SQL.
		/// </summary>
		public virtual List<DatabaseData> GetDatabases()
		{
			ValidateConnected( true, false, false );

			List<DatabaseInfo> databaseList = _olapTools.GetDatabases();

			List<DatabaseData> databaseDataList = new List<DatabaseData>();
			foreach ( DatabaseInfo databaseInfo in databaseList )
			{
				DatabaseData databaseData = new DatabaseData();
				databaseData.Name = databaseInfo.Name;
				databaseData.Description = databaseInfo.Description;
				databaseDataList.Add( databaseData );
			}

			return databaseDataList;
		}

		/// <summary>
		/// A null or empty database name throws before the connection check. The database is then
		/// made current on the shared tools object before the cubes are listed.
		/// </summary>
		public virtual List<CubeData> GetCubes( string databaseName )
		{
			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}

			InitializeMethodCache( databaseName, databaseName );

			ValidateConnected( true, false, false );

			// DatabaseName is state shared by every method in this class, so each method sets it
			// again before the call that depends on it instead of relying on an earlier call.
			_olapTools.DatabaseName = databaseName;

			List<CubeInfo> cubeList = _olapTools.GetCubes();

			List<CubeData> cubeDataList = new List<CubeData>();
			foreach ( CubeInfo cubeInfo in cubeList )
			{
				CubeData cubeData = new CubeData();
				cubeData.Name = cubeInfo.Name;
				cubeData.Description = cubeInfo.Description;
				cubeDataList.Add( cubeData );
			}

			return cubeDataList;
		}

		/// <summary>
		/// cubeName is not checked here and is passed to the tools object as given. Each result
		/// copies Name, Description, Shape, TableName and Type.
		/// </summary>
		public virtual List<DimensionData> GetDimensions( string databaseName, string cubeName )
		{
			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}

			InitializeMethodCache( databaseName, databaseName );

			ValidateConnected( true, false, false );

			_olapTools.DatabaseName = databaseName;

			List<DimensionInfo> dimensionList = _olapTools.GetDimensions( cubeName );

			List<DimensionData> dimensionDataList = new List<DimensionData>();
			foreach ( DimensionInfo dimensionInfo in dimensionList )
			{
				DimensionData dimensionData = new DimensionData();
				dimensionData.Name = dimensionInfo.Name;
				dimensionData.Description = dimensionInfo.Description;
				dimensionData.Shape = dimensionInfo.Shape;
				dimensionData.TableName = dimensionInfo.TableName;
				dimensionData.Type =  dimensionInfo.Type;
				dimensionDataList.Add( dimensionData );
			}

			return dimensionDataList;
		}

		/// <summary>
		/// The database name itself is passed as the data source name to GetSqlConnectString,
		/// whereas GetCubeConnectString first looks up the data source that the cube uses.
		/// </summary>
		public virtual string GetMpcDatabaseConnectString( string databaseName )
		{
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}

			ValidateConnected( true, false, false );

			_olapTools.DatabaseName = databaseName;

			string sqlConnectString = _olapTools.GetSqlConnectString( databaseName );

			return sqlConnectString;
		}

		/// <summary>
		/// Accepts only DSO or AMO tools objects. That type check runs before the connection check,
		/// so any other tools type gets NotImplementedException even when nothing is connected.
		/// UpdateDatasource is reached through the OlapTools type, and the check above guards that
		/// cast.
		/// </summary>
		public void UpdateMpcDatabaseConnectString( string databaseName, string connectionString )
		{
			InitializeMethodCache( databaseName, databaseName );

			if (string.IsNullOrEmpty(databaseName))
			{
				throw new ArgumentNullException("databaseName", "You must specify the database name.");
			}
			if ( string.IsNullOrEmpty( connectionString ) )
			{
				throw new ArgumentNullException( "connectionString", "You must specify the connection string." );
			}

			if ( !(_olapTools is OlapToolsDso) && !(_olapTools is OlapToolsAmo) )
			{
				throw new NotImplementedException( "This method is only implemented for AS databases." );
			}

			ValidateConnected( true, false, false );

			_olapTools.DatabaseName = databaseName;

			((OlapTools)_olapTools).UpdateDatasource( databaseName, connectionString );
		}

		/// <summary>
		/// Resolves the result in two steps: the cube name gives a data source name, and that name
		/// gives the SQL connect string.
		/// </summary>
		public virtual string GetCubeConnectString( string databaseName, string cubeName )
		{
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}

			ValidateConnected( true, false, false );

			_olapTools.DatabaseName = databaseName;

			string datasourceName = _olapTools.GetDatasourceName( cubeName );
			string sqlConnectString = _olapTools.GetSqlConnectString( datasourceName );

			return sqlConnectString;
		}

		/// <summary>
		/// Builds its own tools object for olapConnectString instead of using _olapTools, so no
		/// earlier Connect is needed. Every exception inside the try, including the argument
		/// checks, is caught and the method returns false rather than throwing. For example, an
		/// empty connect string is reported as a user without processing rights.
		/// </summary>
		public virtual bool CanProcessDatabase( string olapConnectString, string databaseName, IPrincipal user )
		{
			InitializeMethodCache( databaseName, databaseName );

			bool canProcess = false;

			try
			{
				if ( string.IsNullOrEmpty( olapConnectString ) )
				{
					throw new ArgumentNullException( "olapConnectString", "You must specify an Olap connection string." );
				}
				if ( string.IsNullOrEmpty( databaseName ) )
				{
					throw new ArgumentNullException( "databaseName", "You must specify the database name." );
				}

				TraceFormat.Verbose( "Checking if the user [" + user.Identity.Name + "] has rights to process a database on the Olap server [" + olapConnectString + "].", "OlapServer" );

				// This uses a separate tools object for the given connect string rather than
				// _olapTools, so no earlier Connect call is needed and the shared connection is
				// left alone. The object is disposed once the check is done.
				IOlapAdminTools olapTools = GetOlapToolsObject( olapConnectString, OlapServerType.AS, true );
				try
				{
					olapTools.DatabaseName = databaseName;
					canProcess = olapTools.CanProcessDatabase( user );
				}
				finally
				{
					olapTools.Dispose();
				}
			}
			catch ( Exception e )
			{
				// Any failure, whether connecting or evaluating rights, is treated the same as
				// lacking rights.
				TraceFormat.Verbose( "Failed to connect to Olap server using [" + olapConnectString + "].  Assuming this means user doesn't have rights to connect so they do not have rights to process.  Error was [" + e.Message + "].", "OlapServer" );
				canProcess = false;
			}

			// Produces a trace line such as "User [name] does not have rights to process a
			// database on the Olap server [...]". "has" or "does not have" is chosen from
			// canProcess.
			string message = "User [" + user.Identity.Name + "] ";
			if ( canProcess )
			{
				message = message + "has ";
			}
			else
			{
				message = message + "does not have ";
			}
			message = message + "rights to process a database on the Olap server [" + olapConnectString + "].";
			TraceFormat.Verbose( message, "OlapServer" );

			return canProcess;
		}

		/// <summary>
		/// Rebuilds a cube and dimension both named "Datasource" in a BPA model. They borrow the
		/// data source and data source view of the model cube whose name equals the database name.
		/// Any existing objects are deleted, the cube first and then the dimension. The new objects
		/// are created and processed in the reverse order, dimension before cube.
		/// </summary>
		public virtual void RecreateDatasourceCube( string databaseName )
		{
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}

			TraceFormat.Verbose( "Recreating the datasource cube for the database [" + databaseName + "].", "OlapServer" );

			// The connection is checked after the trace line, and the model type is checked only
			// once a connection exists.
			ValidateConnected( true, false, false );

			// A non-BPA model throws InvalidOperationException here, before any cube is looked up
			// or anything on the server is touched.
			if ( _modelType != ModelType.BPA )
			{
				throw new InvalidOperationException( "Datasource cubes only exist in BPA/AS models." );
			}

			_olapTools.DatabaseName = databaseName;

			// The model cube list from CreateCubeInfoList is searched for the cube named like the
			// database. If none exists, nothing on the server has been changed yet when the
			// exception is thrown.
			List<CubeInfo> cubeSet = CreateCubeInfoList();

			CubeInfoSearcher cubeInfoSearcher = new CubeInfoSearcher( databaseName );
			CubeInfo oldCubeInfo = cubeSet.Find( cubeInfoSearcher.FindCubeName );
			if ( oldCubeInfo == null )
			{
				throw new InvalidOperationException( "No BPA/AS cube found with the same name as the database." );
			}

			DimensionInfo datasourceDimensionInfo = CreateMpcDatasourceDimensionInfo( "Datasource", "Datasource", oldCubeInfo.DatasourceName, oldCubeInfo.DatasourceViewName );
			List<DimensionInfo> dimensionInfoList = new List<DimensionInfo>();
			dimensionInfoList.Add( datasourceDimensionInfo );

			CubeInfo datasourceCubeInfo = CreateMpcDatasourceCubeInfo( "Datasource", oldCubeInfo.DatasourceName, oldCubeInfo.DatasourceViewName );
			List<CubeInfo> cubeInfoList = new List<CubeInfo>();
			cubeInfoList.Add( datasourceCubeInfo );

			// Existence is checked against the cubes currently on the server, not the model list,
			// so a missing "Datasource" cube is simply not deleted.
			List<CubeInfo> oldCubeInfoList = _olapTools.GetCubes();
			CubeInfoSearcher cubeInfoSearcher2 = new CubeInfoSearcher( "Datasource" );
			CubeInfo cubeInfoFound = oldCubeInfoList.Find( cubeInfoSearcher2.FindCubeName );
			if ( cubeInfoFound != null )
			{
				_olapTools.DeleteCube( "Datasource" );
			}

			List<DimensionInfo> oldDimensionInfoList = _olapTools.GetDatabaseDimensions();
			// This non-private CubeDimInfo is used for both the delete and the later processing of
			// the "Datasource" dimension.
			CubeDimInfo cubeDimInfo = new CubeDimInfo();
			cubeDimInfo.IsPrivate = false;
			DimensionInfoSearcher dimensionInfoSearcher = new DimensionInfoSearcher( "Datasource" );
			DimensionInfo oldDimensionInfo = oldDimensionInfoList.Find( dimensionInfoSearcher.FindDimensionName );
			if ( oldDimensionInfo != null )
			{
				_olapTools.DeleteDimension( "Datasource", cubeDimInfo );
			}

			// The dimension is created before the cube, since the new cube definition lists the
			// "Datasource" dimension.
			CreateDimensions( databaseName, dimensionInfoList );

			CreateCubes( databaseName, cubeInfoList );

			// Both are processed with the Add option, the dimension first so the cube is processed
			// against a dimension that already has data.
			_olapTools.ProcessDimension( "Datasource", cubeDimInfo, OlapProcessOption.Add );
			_olapTools.ProcessCube( "Datasource", OlapProcessOption.Add );
		}

		/// <summary>
		/// Both names must be non-empty. The answer comes from the connected tools object for the
		/// named cube in this database.
		/// </summary>
		public virtual bool IsCubeProcessed( string databaseName, string cubeName )
		{
			InitializeMethodCache( databaseName, databaseName );
			
			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}

			ValidateConnected( true, false, false );

			_olapTools.DatabaseName = databaseName;

			bool isCubeProcessed = _olapTools.IsCubeProcessed( cubeName );

			return isCubeProcessed;
		}

		/// <summary>
		/// Same checks as IsCubeProcessed. The time is whatever the tools object reports for the
		/// cube.
		/// </summary>
		public virtual DateTime GetCubeLastProcessTime( string databaseName, string cubeName )
		{
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}

			ValidateConnected( true, false, false );

			_olapTools.DatabaseName = databaseName;

			DateTime lastProcessTime = _olapTools.GetCubeLastProcessTime( cubeName );

			return lastProcessTime;
		}

		/// <summary>
		/// You should never call this method.  It is used by the test project to set hierarchy levels correctly.
		/// </summary>
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void ModifyStructure( string databaseName, string cubeName, string dimensionName, List<ModifyMemberData> modifyMemberList, OlapServerVersion olapServerVersion )
		{
			// Meant for use without an open connection. It creates a temporary tools object for
			// the given version: DSO for AS2000, or one made by the Alea class factory for Alea.
			// Other versions throw. It then runs the four-argument overload and finally disposes
			// and clears _olapTools, even when a step fails.
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}
			if ( string.IsNullOrEmpty( dimensionName ) )
			{
				throw new ArgumentNullException( "dimensionName", "You must specify the dimension name." );
			}
			if ( modifyMemberList == null )
			{
				throw new ArgumentNullException( "modifyMemberList", "You must specify the modification data." );
			}

			// The finally block below disposes and nulls _olapTools, so going on while connected
			// would tear down the caller's existing connection.
			if ( _olapTools != null )
			{
				throw new InvalidOperationException( "You are already connected to the Olap server.  You should not be calling this version of ModifyStructure." );
			}

			try
			{
                CubeBuilderClassFactoryAttribute classFactory;
                IOlapAdminTools adminTools;
				switch ( olapServerVersion )
				{
					case OlapServerVersion.AS2000:
						_olapTools = new OlapToolsDso();
						break;
					case OlapServerVersion.AS2005:
						throw new InvalidOperationException( "This method does not currently support an olap server type of " + olapServerVersion.ToString() + "." );
					case OlapServerVersion.Alea:
						classFactory = GetAleaClassFactory();
				        adminTools = null;
                        try
                        {
                            // The factory gets a one-space string instead of a real connect
                            // string, and the object is not connected here.
                            adminTools = classFactory.CreateIOlapAdminTools( " " );
                            if ( adminTools == null )
                            {
                                throw new InvalidOperationException( "Unable to create the Alea IOlapAdminTools object." );
                            }
                        }
                        catch ( Exception e )
                        {
                            TraceFormat.Exception( "An error occurred attempting to create the Alea IOlapAdminTools object.", e );
                            throw;
                        }
                        _olapTools = adminTools;
                        break;
					default:
						throw new InvalidOperationException( "This method does not currently support an olap server type of " + olapServerVersion.ToString() + "." );
				}

				// The four-argument overload picks client tools from the temporary object's type,
				// so DSO and Alea still need an open ADOMD connection.
				ModifyStructure( databaseName, cubeName, dimensionName, modifyMemberList );
			}
			finally
			{
				// _olapTools may still be null here when the version case threw before assigning
				// it.
				if ( _olapTools != null )
				{
					_olapTools.Dispose();
				}
				_olapTools = null;
			}
		}

		/// <summary>
		/// Works against the current _olapTools. GetOlapClientToolsObject throws when _olapTools is
		/// null and checks the connections the chosen client tools need. After the change, the
		/// dimension is processed with the Update option, but only when OlapServerVersion is
		/// AS2005.
		/// </summary>
		public virtual void ModifyStructure( string databaseName, string cubeName, string dimensionName, List<ModifyMemberData> modifyMemberList )
		{
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}
			if ( string.IsNullOrEmpty( dimensionName ) )
			{
				throw new ArgumentNullException( "dimensionName", "You must specify the dimension name." );
			}
			if ( modifyMemberList == null )
			{
				throw new ArgumentNullException( "modifyMemberList", "You must specify the modification data." );
			}

			TraceFormat.Verbose( "Modifying the structure for dimension [" + dimensionName + "] in cube [" + cubeName + "] in database [" + databaseName + "].", "OlapServer" );

			OlapClientTools olapClientTools = GetOlapClientToolsObject( _olapTools );

			// DatabaseName is set after the client tools are chosen; the client tools receive the
			// cube and dimension names only.
			_olapTools.DatabaseName = databaseName;

			olapClientTools.ModifyStructure( cubeName, dimensionName, modifyMemberList );

			if ( this.OlapServerVersion == OlapServerVersion.AS2005 )
			{
				ProcessDimension( databaseName, cubeName, dimensionName, OlapProcessOption.Update );
			}
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum GetDimensionType( string databaseName, string cubeName, string dimensionName, OlapServerVersion olapServerVersion )
		{
			// Same temporary connection pattern as the five-argument ModifyStructure, but only the
			// Alea version is supported; every other version throws before any tools object
			// exists.
			InitializeMethodCache( databaseName, databaseName );

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}
			if ( string.IsNullOrEmpty( dimensionName ) )
			{
				throw new ArgumentNullException( "dimensionName", "You must specify the dimension name." );
			}

			// Refused while connected, because the finally block below would dispose the shared
			// tools object.
			if ( _olapTools != null )
			{
				throw new InvalidOperationException( "You are already connected to the Olap server.  You should not be calling this version of GetDimensionType." );
			}

			Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum dimensionType;
			try
			{
                switch ( olapServerVersion )
                {
                    case OlapServerVersion.Alea:
                        CubeBuilderClassFactoryAttribute classFactory = GetAleaClassFactory();
                        IOlapAdminTools adminTools = null;
                        try
                        {
                            adminTools = classFactory.CreateIOlapAdminTools(" ");
                            if ( adminTools == null )
                            {
                                throw new InvalidOperationException( "Unable to create the Alea IOlapAdminTools object." );
                            }
                        }
                        catch ( Exception e )
                        {
                            TraceFormat.Exception( "An error occurred attempting to create the Alea IOlapAdminTools object.", e );
                            throw;
                        }
                        _olapTools = adminTools;
                        break;
                    default:
                        throw new InvalidOperationException("This method does not currently support an olap server type of " + olapServerVersion.ToString() + ".");
                }

				// The three-argument overload selects Alea client tools by type name, which needs
				// the ADOMD connection to be open.
				dimensionType = GetDimensionType( databaseName, cubeName, dimensionName );
			}
			finally
			{
				if ( _olapTools != null )
				{
					_olapTools.Dispose();
				}
				_olapTools = null;
			}
			return dimensionType;
		}

		/// <summary>
		/// Uses the already connected _olapTools. A null _olapTools surfaces as
		/// ArgumentNullException from GetOlapClientToolsObject.
		/// </summary>
		public Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum GetDimensionType(string databaseName, string cubeName, string dimensionName)
		{
			InitializeMethodCache(databaseName, databaseName);

			if ( string.IsNullOrEmpty( databaseName ) )
			{
				throw new ArgumentNullException( "databaseName", "You must specify the database name." );
			}
			if ( string.IsNullOrEmpty( cubeName ) )
			{
				throw new ArgumentNullException( "cubeName", "You must specify the cube name." );
			}
			if ( string.IsNullOrEmpty( dimensionName ) )
			{
				throw new ArgumentNullException( "dimensionName", "You must specify the dimension name." );
			}

			TraceFormat.Verbose( "Getting type of dimension [" + dimensionName + "] in cube [" + cubeName + "] in database [" + databaseName + "].", "OlapServer" );

			OlapClientTools olapClientTools = GetOlapClientToolsObject( _olapTools );

			_olapTools.DatabaseName = databaseName;

			return olapClientTools.GetDimensionType( cubeName, dimensionName );
		}

		public virtual void InitializeCubeDefinitionTableNames()
		{
			// Clearing first means a repeat call starts over instead of adding the same keys a
			// second time.
			_cubeDefinitionTableNames.Clear();
			_cubeDefinitionTableNames.Add( "AttributeDefs", "ATTRIBUTE_DEFS" );
			_cubeDefinitionTableNames.Add( "AttributeValuesBase", "ATTRIBUTE_VALUES_BASE" );
			_cubeDefinitionTableNames.Add( "Cubes", "CUBES" );
			_cubeDefinitionTableNames.Add( "CubesXDims", "CUBES_X_DIMS" );
			_cubeDefinitionTableNames.Add( "Roles", "ROLES" );
			_cubeDefinitionTableNames.Add( "DbRolePermissions", "DB_ROLE_PERMISSIONS" );
			_cubeDefinitionTableNames.Add( "CubeRolePermissions", "CUBE_ROLE_PERMISSIONS" );
			_cubeDefinitionTableNames.Add( "Dimensions", "DIMENSIONS" );
			_cubeDefinitionTableNames.Add( "MdxCubeCommand", "MDXCUBECOMMAND" );
			_cubeDefinitionTableNames.Add( "SysParams", "SYS_PARAMS" );
			// The currency and writeback partition entries are keyed by the
			// DefaultCurrencyPartitionName and DefaultWritebackPartitionName members rather than
			// literal keys.
			_cubeDefinitionTableNames.Add( DefaultCurrencyPartitionName, "CURR_WRITEBACK" );
			_cubeDefinitionTableNames.Add( "Levels", "_LEVELS" );
			_cubeDefinitionTableNames.Add( "MultiLevel", "_ML" );
			_cubeDefinitionTableNames.Add( "Base", "_BASE" );
			_cubeDefinitionTableNames.Add( DefaultWritebackPartitionName, "_WRITEBACK" );
			_cubeDefinitionTableNames.Add( "Shadow", "_SHADOW" );
		}

	#endregion

		#region --------------- Private/Protect Members ---------------

		/// <summary>
		/// Each flag names a connection that must be live. The Olap connection needs _olapTools set
		/// and IsConnected, ADOMD needs _adomdConnection open, and SQL needs the cube definition
		/// database's connection open. At least one flag must be true. For example, (true, false,
		/// true) is what AMO client tools demand.
		/// </summary>
		private void ValidateConnected( bool checkOlap, bool checkAdomd, bool checkSql )
		{
			if ( !checkOlap && !checkAdomd && !checkSql )
			{
				throw new ArgumentException( "checkOlap, checkAdomd and checkSql cannot all be false" );
			}
			if ( checkOlap )
			{
				if ( _olapTools == null || !_olapTools.IsConnected )
				{
					throw new InvalidOperationException( "You must connect to the OLAP server before calling this method." );
				}
			}
			if ( checkAdomd )
			{
				ValidateAdomdConnected();
			}
			if ( checkSql )
			{
				if ( _cubeDefinitionDatabase == null || _cubeDefinitionDatabase.GenericConnection.State != System.Data.ConnectionState.Open )
				{
					throw new InvalidOperationException( "You must connect to the SQL server before calling this method." );
				}
			}
		}

		/// <summary>
		/// A null connection and a connection in any state other than Open are rejected alike.
		/// </summary>
		private void ValidateAdomdConnected()
		{
			if ( _adomdConnection == null || _adomdConnection.State != ConnectionState.Open )
			{
				throw new InvalidOperationException( "You must connect to the OLAP server via ADO MD before calling this method." );
			}
		}

		/// <summary>
		/// Dispatches on server type and returns a connected tools object. When connect is false,
		/// Disconnect is called before returning, so the caller gets it unconnected. Any failure,
		/// including an unknown enum value, is traced with the current Windows user name and
		/// rethrown unchanged.
		/// </summary>
		private IOlapAdminTools GetOlapToolsObject( string connectString, OlapServerType olapServerType, bool connect )
		{
			if ( string.IsNullOrEmpty( connectString ) )
			{
				throw new ArgumentNullException( "connectString", "You must specify a connection string." );
			}

			IOlapAdminTools olapAdminTools = null;

			string userName = WindowsIdentity.GetCurrent().Name;

			try
			{
				switch ( olapServerType )
				{
					case OlapServerType.AS:
						olapAdminTools = GetASOlapToolsObject( connectString );
						break;
					case OlapServerType.Alea:
						olapAdminTools = GetAleaOlapToolsObject( connectString );
						break;
					default:
						throw new InvalidEnumValueException( "olapServerType", olapServerType.ToString(), typeof( OlapServerType ) );
				}
			}
			catch ( Exception e )
			{
				TraceFormat.Verbose( "Attempt to connect to [" + olapServerType.ToString() + "] using connect string [" + connectString + "] as " + userName + " failed.  Exception=" + e.Message, "OlapServer" );
				throw;
			}

			if ( !connect )
			{
				olapAdminTools.Disconnect();
			}
			return olapAdminTools;
		}

		/// <summary>
		/// Tries AMO and then DSO, guided by _knownOlapServers. A cached "OlapToolsAmo" means only
		/// AMO is tried and a cached "OlapToolsDso" means only DSO, while no entry tries both. For
		/// example, a first call for "Data Source=X" where AMO throws and DSO succeeds stores
		/// "OlapToolsDso" under "data source=x", and later calls skip AMO. If the remembered
		/// library then fails, the other one is not attempted.
		/// </summary>
		private IOlapAdminTools GetASOlapToolsObject( string connectString )
		{
			if ( string.IsNullOrEmpty( connectString ) )
			{
				throw new ArgumentNullException( "connectString", "You must specify a connection string." );
			}

			string lastKnownOlapToolsVersion = null;
			// The key is lower-cased, so connect strings that differ only in letter case share one
			// entry.
			if ( _knownOlapServers.ContainsKey( connectString.ToLower() ) )
			{
				lastKnownOlapToolsVersion = _knownOlapServers[connectString.ToLower()];
			}
			else
			{
				TraceFormat.Verbose( "Attempting to determine the version of the AS Olap server.", "OlapServer" );
			}

			string errorMessages = string.Empty;
			IOlapAdminTools olapAdminTools = null;
			string userName = WindowsIdentity.GetCurrent().Name;
			
			if ( lastKnownOlapToolsVersion == null || lastKnownOlapToolsVersion == "OlapToolsAmo" )
			{
				try
				{
					TraceFormat.Verbose( "Attempting to connect to [" + connectString + "] via AMO as "  + userName + ".", "OlapServer" );
					OlapToolsAmo tempOlapToolsAmo = new OlapToolsAmo( connectString );
					olapAdminTools = tempOlapToolsAmo;
					lastKnownOlapToolsVersion = "OlapToolsAmo";
					TraceFormat.Verbose( "Connected to [" + connectString + "] AMO.  Assuming Analysis Services 2005.", "OlapServer" );
				}
				catch ( Exception e )
				{
					TraceFormat.Verbose( "Attempt to connect to [" + connectString + "] via AMO as " + userName + " failed.  Exception=" + e.Message, "OlapServer" );
					errorMessages = errorMessages + "AMO failure message: [" + e.Message + "]   ";
				}
			}

			// DSO is attempted only when AMO was not tried or failed, and only if the cache does
			// not pin this server to AMO.
			if ( olapAdminTools == null )
			{
				if ( lastKnownOlapToolsVersion == null || lastKnownOlapToolsVersion == "OlapToolsDso" )
				{
					try
					{
						TraceFormat.Verbose( "Attempting to connect to [" + connectString + "] via DSO as " + userName + ".", "OlapServer" );
						OlapToolsDso tempOlapToolsDso = new OlapToolsDso( connectString );
						olapAdminTools = tempOlapToolsDso;
						lastKnownOlapToolsVersion = "OlapToolsDso";
						TraceFormat.Verbose( "Connected to [" + connectString + "] DSO.  Assuming Analysis Services 2000.", "OlapServer" );
					}
					catch ( Exception e )
					{
						TraceFormat.Verbose( "Attempt to connect to [" + connectString + "] via DSO as " + userName + " failed.  Exception=" + e.Message, "OlapServer" );
						errorMessages = errorMessages + "DSO failure message: [" + e.Message + "]   ";
					}
				}
			}

			// errorMessages holds one entry for each library that was attempted, and both appear
			// when both failed. The cache is not updated on failure.
			if ( olapAdminTools == null )
			{
				throw new CommunicationException( "Unable to connect to the Olap server with [" + connectString + "].   " + errorMessages, null, "Olap server", connectString );
			}

			// Written only after a successful connection, so the next call for this connect string
			// tries only the library that worked.
			_knownOlapServers[connectString.ToLower()] = lastKnownOlapToolsVersion;

			return olapAdminTools;
		}

		/// <summary>
		/// The connect string may carry a user name and an authentication type on following lines,
		/// separated by Environment.NewLine. "server", "user" and "auth" on three lines are split
		/// so that the first line becomes the connect string. Without a user name, the one-argument
		/// factory call is used. The created object is then connected with Connect(null), and
		/// errors from either step are traced and rethrown.
		/// </summary>
		private IOlapAdminTools GetAleaOlapToolsObject( string connectString )
		{
			if ( string.IsNullOrEmpty( connectString ) )
			{
				throw new ArgumentNullException( "connectString", "You must specify a connection string." );
			}

			CubeBuilderClassFactoryAttribute classFactory = GetAleaClassFactory();

            // Splitting with StringSplitOptions.None keeps empty entries, so a blank user line
            // leaves userName empty and selects the one-argument factory call.
            string[] separatingStrings = { System.Environment.NewLine };
            string[] words = connectString.Split( separatingStrings, System.StringSplitOptions.None );
			string userName = null;
			string authenticationType = null;
			if ( words.Length > 1 )
			{
				connectString = words[0];
				userName = words[1];
				authenticationType = words[2];
			}

			IOlapAdminTools adminTools = null;
			try
			{
				if ( string.IsNullOrEmpty( userName ) )
				{
					adminTools = classFactory.CreateIOlapAdminTools( connectString );
				}
				else
				{
					adminTools = classFactory.CreateIOlapAdminTools( connectString, userName, authenticationType );
				}
				if ( adminTools == null )
				{
					throw new InvalidOperationException( "Unable to create the Alea IOlapAdminTools object." );
				}
			}
			catch ( Exception e )
			{
				TraceFormat.Exception( "An error occurred attempting to create the Alea IOlapAdminTools object.", e );
				throw;
			}

			try
			{
				adminTools.Connect( null );
			}
			catch ( Exception e )
			{
				TraceFormat.Exception( "An error occurred attempting to connect to Alea.", e );
				throw;
			}

			return adminTools;
		}

		/// <summary>
		/// Parses the connect string the same way as GetAleaOlapToolsObject but builds cube
		/// definition storage instead. It performs no connect step.
		/// </summary>
		private ICubeDefStorage GetAleaICubeDefStorageObject( string connectString )
		{
			if ( string.IsNullOrEmpty( connectString ) )
			{
				throw new ArgumentNullException( "connectString", "You must specify a connection string." );
			}

			CubeBuilderClassFactoryAttribute classFactory = GetAleaClassFactory();

            string[] separatingStrings = { System.Environment.NewLine };
            string[] words = connectString.Split( separatingStrings, System.StringSplitOptions.None );
			string userName = null;
			string authenticationType = null;
			if ( words.Length > 1 )
			{
				connectString = words[0];
				userName = words[1];
				authenticationType = words[2];
			}

			ICubeDefStorage cubeDefStorage = null;
			try
			{
				if ( string.IsNullOrEmpty( userName ) )
				{
					cubeDefStorage = classFactory.CreateICubeDefStorage( connectString );
				}
				else
				{
					cubeDefStorage = classFactory.CreateICubeDefStorage( connectString, userName, authenticationType );
				}
				if ( cubeDefStorage == null )
				{
					throw new InvalidOperationException( "Unable to create the Alea ICubeDefStorage object." );
				}
			}
			catch ( Exception e )
			{
				TraceFormat.Exception( "An error occurred attempting to create the Alea ICubeDefStorage object.", e );
				throw;
			}
			return cubeDefStorage;
		}

		/// <summary>
		/// Calls CubeBuilderLoader.Load with AleaAssemblyName every time it runs. A null result is
		/// turned into InvalidOperationException inside the try, so it is traced by the catch just
		/// like a load exception before being rethrown.
		/// </summary>
		private CubeBuilderClassFactoryAttribute GetAleaClassFactory()
		{
			CubeBuilderClassFactoryAttribute classFactory = null;
			try
			{
				classFactory = CubeBuilderLoader.Load( AleaAssemblyName );
				if ( classFactory == null )
				{
					throw new InvalidOperationException( "Unable to load the Alea CubeBuilder assembly 'Torvodex.Designer.MPCCubeBuilder'." );
				}
			}
			catch ( Exception e )
			{
				TraceFormat.Exception( "An error occurred attempting to load the Alea CubeBuilder assembly 'Torvodex.Designer.MPCCubeBuilder'.", e );
				throw;
			}
			return classFactory;
		}

		/// <summary>
		/// Chooses client tools from the runtime type of the admin object. AMO gets AS2005 client
		/// tools over the SQL cube definition database and needs both the Olap and SQL connections.
		/// DSO gets AS2000 client tools over ADOMD. The Alea admin type, matched by its full type
		/// name string rather than an is test, gets Alea client tools over ADOMD. Any other type
		/// throws ArgumentException.
		/// </summary>
		private OlapClientTools GetOlapClientToolsObject( IOlapAdminTools olapTools )
		{
			if ( olapTools == null )
			{
				throw new ArgumentNullException( "olapTools" );
			}

			OlapClientTools olapClientTools = null;

			if ( olapTools is OlapToolsAmo )
			{
                ValidateConnected( true, false, true );
                OlapClientToolsAS2005 tempOlapClientTools = new OlapClientToolsAS2005( _cubeDefinitionDatabase );
                olapClientTools = tempOlapClientTools;
			}

			// These are separate if tests rather than else branches, so a later match would
			// replace an earlier one.
			if ( olapTools is OlapToolsDso )
			{
				ValidateConnected( false, true, false );
				OlapClientToolsAS2000 tempOlapClientTools = new OlapClientToolsAS2000( _adomdConnection );
				olapClientTools = tempOlapClientTools;
			}

			if ( olapTools.GetType().FullName == "Torvodex.Designer.MPCCubeBuilder.OlapAdminTools" )
			{
				ValidateConnected( false, true, false );
				OlapClientToolsAlea tempOlapClientTools = new OlapClientToolsAlea( _adomdConnection );
				olapClientTools = tempOlapClientTools;
			}

			if ( olapClientTools == null )
			{
				throw new ArgumentException( "Unknown OlapTools type.  Cannot create equivalent OlapClientTools object." );
			}

			return olapClientTools;
		}

		/// <summary>
		/// For every cube and each dimension entry in it, looks up the DimensionInfo with the same
		/// name. SetDefaultMember is called only when that dimension has a non-empty DefaultMember.
		/// A dimension used by several cubes is set once per cube; for example, "Time" in two cubes
		/// gives two calls.
		/// </summary>
		private void SetDefaultMembers( string modelName, List<CubeInfo> cubeInfoList, List<DimensionInfo> dimensionInfoList )
		{
			if ( string.IsNullOrEmpty( modelName ) )
			{
				throw new ArgumentNullException( "modelName", "You must specify a model name." );
			}
			if ( cubeInfoList == null )
			{
				throw new ArgumentNullException( "cubeInfoList", "You must provide the list of cubes." );
			}
			if ( dimensionInfoList == null )
			{
				throw new ArgumentNullException( "dimensionInfoList", "You must provide the list of dimensions." );
			}

			TraceFormat.Verbose( "Attempting to set the default members for the dimensions for model [" + modelName + "].", "OlapServer" );

			int cubeCount = cubeInfoList.Count;
			for ( int cubeIndex = 0; cubeIndex < cubeCount; cubeIndex++ )
			{
				List<CubeDimInfo> cubeDimList = cubeInfoList[cubeIndex].DimensionList;

				int cubeDimCount = cubeDimList.Count;
				for ( int cubeDimIndex = 0; cubeDimIndex < cubeDimCount; cubeDimIndex++ )
				{
					CubeDimInfo cubeDimInfo = cubeDimList[cubeDimIndex];
					string dimensionName = cubeDimInfo.DimensionName;
					// The cube name is taken from the CubeDimInfo entry, not from the enclosing
					// CubeInfo.
					string cubeName = cubeDimInfo.CubeName;

					DimensionInfoSearcher dimensionInfoSearcher = new DimensionInfoSearcher( cubeDimInfo.DimensionName );
					DimensionInfo dimensionInfo = dimensionInfoList.Find( dimensionInfoSearcher.FindDimensionName );

					// Dimensions whose DefaultMember is null or empty are skipped, keeping
					// whatever default the server already has.
					if ( !string.IsNullOrEmpty( dimensionInfo.DefaultMember ) )
					{
						TraceFormat.Verbose( "Attempting to set the default member for dimension [" + dimensionName + "] for model [" + modelName + "].", "OlapServer" );
						_olapTools.SetDefaultMember( cubeName, dimensionName, dimensionInfo );
						TraceFormat.Verbose( "Successfully created the dimension [" + dimensionName + "] for model [" + modelName + "].", "OlapServer" );
					}
				}
			}

			TraceFormat.Verbose( "Successfully set the default members for the dimensions for model [" + modelName + "].", "OlapServer" );
		}

		#endregion
	}
	#endregion
}
