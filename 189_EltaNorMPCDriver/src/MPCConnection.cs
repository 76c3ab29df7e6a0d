/*
 * Wraps a datasource connector as an OLAP connection. Connect creates and opens the connector and,
 * if a bridge is attached, connects the bridge too; most later metadata and query calls go through
 * that connector. GetSchemaMetaData turns the connector's metadata DataSets into schema rows in
 * the caller's column order, filling defaults for missing values. GetDataset calls it once per
 * catalog and cube, then attaches the cached dimension rows to each parsed result. Read methods
 * build MDX text, send it with GetData and parse the XML reply. Most errors are pushed onto the
 * driver root's message stack, though GetDataReader and GetDataset throw instead.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseInterfaces.MPC;
using EltaNor.Common.Exceptions;
using MemberInfo = EltaNor.DatabaseInterfaces.MemberInfo;
using MPCSchemaRows = Torvodex.Olap.XmlaDriver.XmlaSchemaRows;
using MPCSchemaRow = Torvodex.Olap.XmlaDriver.XmlaSchemaRow;

namespace EltaNor.MPCDriver
{
	/// <summary>
	/// Summary description for MPCConnection.
	/// </summary>
	public class MPCConnection : IMPCConnection
	{
		/// <summary>
		/// Owning driver. Its Root feeds the exception builder and the message stack that caught
		/// errors go to, and it is passed to each reader and dataset created here.
		/// </summary>
		private MPCDriver m_driver;
		private Guid m_id;
		private string m_sName;
		/// <summary>
		/// Set only from the connector's Connect result and cleared by Disconnect.
		/// GetSchemaMetaData and the schema overload of GetDataReader check it before using the
		/// connector.
		/// </summary>
		private bool m_bConnected;
		/// <summary>
		/// Makes Dispose idempotent, so the bridge is closed at most once however often Dispose
		/// runs.
		/// </summary>
		private bool m_disposed;

		/// <summary>
		/// Optional bridge supplied through SetConnectionBridge. It is connected after a successful
		/// connector connect, disconnected by Disconnect and closed by Dispose, so it must be set
		/// before Connect to be connected at all.
		/// </summary>
		private IMPCConnectionBridge m_bridge;
		/// <summary>
		/// Kept from Connect so GetSchemaMetaData can read the measure dimension attribute and
		/// WriteSingleCell can pass the full string. It is null before Connect and again after
		/// Disconnect.
		/// </summary>
		private ConnectionString m_connectionString;
		/// <summary>
		/// Created in Connect and set back to null in Disconnect, so each Connect gets a fresh
		/// connector.
		/// </summary>
		private IDatasourceConnector m_connector;

		#region summary methods

		/// <summary>
		/// Database description that ReadMembersInfo hands to the MDX generator. It stays null
		/// until SetDatabaseDescriptor is called.
		/// </summary>
		DatabaseDescriptor _descriptor;

		/// <summary>
		/// Needs to be called before ReadMembersInfo, which builds its query from this descriptor.
		/// </summary>
		public void SetDatabaseDescriptor(DatabaseDescriptor descriptor)
		{
			_descriptor = descriptor;
		}

		/// <summary>
		/// Builds the exceptions thrown when GetDataReader or GetDataset cannot produce a result.
		/// </summary>
		private IReportingExceptionBuilder m_exceptions;

		/// <summary>
		/// Maps a catalog-plus-cube key to DIMENSIONS schema rows holding dimension name and unique
		/// name, which GetDataset gives to each MPCDataset. No code here removes entries, so rows
		/// stay for the life of the process. Every read and write locks on the dictionary itself.
		/// </summary>
		private static Dictionary<string, ISchemaRows> s_RowsCache = new Dictionary<string, ISchemaRows>();
		/// <summary>
		/// Both names start empty and are assigned only in the CATALOGS/CUBES branch of
		/// GetSchemaMetaData.
		/// </summary>
		private string s_CatalogName = "";
		private string s_CubeName = "";

		/// <summary>
		/// Created once per connection in the constructor and used only by ReadMembersInfo.
		/// </summary>
		private EltaNor.DatabaseInterfaces.MdxGenerator.MDXGenerator _mdxGenerator;

		#endregion

			//*******************************************************************************
		/// <summary> 
		/// MPCConnection constructor.
		/// </summary>
		//*******************************************************************************
		public MPCConnection(MPCDriver driver, Guid id, string name)
		{
				//Location for exceptions catching
			m_exceptions = new ReportingExceptionBuilder<DriverExceptionFactory>(
				driver.Root, new DriverExceptionFactory());

			// The connection starts disconnected, with no connector and no connection string, so
			// Connect has to run before any method that calls m_connector.
			m_bConnected = false;
			m_connectionString = null;
			m_driver = driver;
			m_id = id;
			m_sName = name;
			m_disposed = false;

				// Create datasource connector
			m_connector = null;

			_mdxGenerator = new EltaNor.DatabaseInterfaces.MdxGenerator.MDXGenerator();

		}	// End of MPCConnection.

		#region IMPCConnection Members

			//*******************************************************************************
		/// <summary>
		/// Driver returns GUID for specific connection.
		/// </summary>
		/// <returns> Identificator of the connection. </returns>
		//*******************************************************************************
		public Guid ID
		{
			get { return m_id; }
		}	// End of property ID.

		//*******************************************************************************
		/// <summary>
		/// Get the driver of the connection interface.
		/// </summary>
		/// <returns> Driver of the driver. </returns>
		//*******************************************************************************
		public IDatabaseDriver Driver
		{
			get { return m_driver; }
		}	// End of property Driver.

		//*******************************************************************************
		/// <summary>
		/// Driver returns name of the connection.
		/// </summary>
		/// <returns> Name of the driver.</returns>
		//*******************************************************************************
		public string Name
		{
			get { return m_sName; }
		}	// End of GetName.

		//*******************************************************************************
		/// <summary>
		/// Defines if the driver is connected to the connection. 
		/// </summary>
		/// <returns> True, if the driver is connected to the connection, else false. </returns>
		//*******************************************************************************
		public bool IsConnected
		{
			get { return m_bConnected; }
		}	// End of IsConnected.

		//*******************************************************************************
		/// <summary> 
		/// GetServerVersion.
		/// </summary>
		//*******************************************************************************
		public string GetServerVersion()
		{
			// Returns a fixed string; the server is not asked.
			return "10.1.x";
		}	// End of GetServerVersion.

		//*******************************************************************************
		/// <summary> 
		/// Get registered catalog names.
		/// </summary>
		//*******************************************************************************
		public List<CatalogDescriptor> GetCatalogsAndDataSources(ConnectionString connectionString)
		{
			// The result is null when the query throws or the connector returns no dataset, and an
			// empty list when the table has no rows.
			List<CatalogDescriptor> catalogs = null;
			try
			{
				// A separate connector is created here, so this works without Connect and never
				// touches m_connector or m_bConnected.
				IDatasourceConnector connector = DatasourceConnector.GetDatasourceConnector(this);

				DataSet catalogsDS = null;

				catalogsDS = connector.GetDWDataset(connectionString.FullString, "Select Name, DatabaseName from Datasources", false);

				if (catalogsDS != null)
				{
					DataRowCollection catalogRows = catalogsDS.Tables[0].Rows;
					catalogs = new List<CatalogDescriptor>(catalogRows.Count);

					for (int i = 0; i < catalogRows.Count; i++)
					{
						DataRow catalogRow = catalogRows[i];
						// Column 1 (DatabaseName) is the descriptor's first argument and column 0
						// (Name) its second. The as-string casts turn DBNull into null instead of
						// throwing.
						catalogs.Add(new CatalogDescriptor(catalogRow[1] as string, catalogRow[0] as string));
					}
				}
			}
			catch (Exception ex)
			{
				// When an inner exception exists, it is reported instead of the wrapper. Here the
				// exception object is added, whereas the schema methods add only its Message.
				if (ex.InnerException != null)
					m_driver.Root.MessageStack.Add(ex.InnerException);
				else
					m_driver.Root.MessageStack.Add(ex);

				catalogs = null;
			}

			return catalogs;
		}	// End of GetCatalogsAndDataSources.

		//*******************************************************************************
		/// <summary> 
		/// Connect by connection string. 
		/// </summary>
		//*******************************************************************************
		public bool Connect(ConnectionString connectionString)
		{
			// The connection string is stored before connecting, so it stays set even if the
			// connect fails or throws.
			m_connectionString = connectionString;
			try
			{
				// Create datasource connector
				m_connector = DatasourceConnector.GetDatasourceConnector( this );

				// When no connector is produced, no connect is attempted and m_bConnected keeps
				// whatever value it had.
				if ( m_connector != null )
				{
					// try to connect
					m_bConnected = m_connector.Connect( m_connectionString.FullString );

					// The bridge is connected only after the connector reports success, and it
					// gets the same full connection string.
					if (m_bConnected && (m_bridge != null))
					{
						m_bridge.Connect(connectionString.FullString);
					}
				}
			}
			catch (Exception ex)
			{

				// Exceptions are reported, not rethrown. The return value is then whatever
				// m_bConnected held when the throw happened.
				if (ex.InnerException != null)
					m_driver.Root.MessageStack.Add(ex.InnerException);
				else
					m_driver.Root.MessageStack.Add(ex);

			}
			return m_bConnected;
		}	// End of Connect.

	//*******************************************************************************
	/// <summary> 
	/// Disconnect from the current connection. 
	/// </summary>
	//*******************************************************************************
		public bool Disconnect() 
		{

			// Does nothing when not connected, and the method returns true in every case.
			if (m_bConnected)
			{
				// The connector is disconnected before its reference is dropped; the next Connect
				// creates a new one.
				m_connector.Disconnect();
				m_connector = null;
				m_bConnected = false;
				m_connectionString = null;
				// The bridge is disconnected last, after the local state has already been cleared.
				if (m_bridge != null)
				{
					m_bridge.Disconnect();
				}
			}

			return true;
		}	// End of Disconnect.

	//*******************************************************************************
	/// <summary>
	/// Dispose everything that hasn't Boss as owner.
	/// All Garbage Collected members as well.
	/// </summary>
	/// <remarks>
	/// This method is called by IMPCConnection. All objects, returned by
	/// interface methods, MUST be released by calling this method before
	/// connection object is released. 
	/// </remarks>
	//*******************************************************************************
		public void Dispose()
		{
			// Finalization is suppressed on every call, including repeat calls.
			GC.SuppressFinalize(this);

			// Only the bridge is closed here. The connector is left as it is; Disconnect is the
			// method that releases it.
			if (!m_disposed)
			{
				m_disposed = true;
				if (m_bridge != null)
				{
					m_bridge.Close();
				}
			}

		}	// End of Dispose.

	//*******************************************************************************
	/// <summary>
	/// set the driver's Bridge instance
	/// </summary>
	//*******************************************************************************
		public void SetConnectionBridge(IMPCConnectionBridge bridge)
		{
			// Setting a bridge while already connected does not connect it; only the next Connect
			// does.
			m_bridge = bridge;

		}	// End of SetConnectionBridge


		#region ODBO Schema Functions

	//*******************************************************************************
		/// <summary> 
		/// Get Schema Meta Data Information.
		/// </summary>
	//*******************************************************************************
		public bool GetSchemaMetaData(OlapSchemaType schema, string[] columns, Restriction[] restrictions, out ISchemaRows rows) 
		{
			// rows is cleared first so every return leaves the out parameter defined. A
			// disconnected connection returns false at once without querying.
			rows = null;
			if (!m_bConnected) return false;

			// Each case queries one metadata rowset, maps the requested columns into a row, and
			// returns true only when at least one row was built. Exceptions become a message
			// string and a false result.
			switch (schema)
			{
				case OlapSchemaType.MDSCHEMA_CATALOGS:
				case OlapSchemaType.MDSCHEMA_CUBES:
					try
					{
						// CATALOGS and CUBES are both answered from the first row of the CUBES
						// metadata, and restrictions are ignored here. A successful call therefore
						// returns exactly one row, and an empty rowset throws and gives false.
						DataSet				cubeNames	= m_connector.GetMetaData("CUBES", null);
						string				catalogName = (string)cubeNames.Tables[0].Rows[0]["CATALOG_NAME"];
						string				cubeName	= (string)cubeNames.Tables[0].Rows[0]["CUBE_NAME"];
						// Direct casts mean a DBNull date throws, which the catch turns into a
						// false return.
						DateTime			lastSchemaUpdate = (DateTime)cubeNames.Tables[0].Rows[0]["LAST_SCHEMA_UPDATE"];
						DateTime			lastDataUpdate = (DateTime)cubeNames.Tables[0].Rows[0]["LAST_DATA_UPDATE"];
						// These per-connection names become the cache key in GetDataset, so the CUBES or
						// CATALOGS schema has to be read before dimension rows are cached for the
						// right cube.
						s_CatalogName = catalogName;
						s_CubeName = cubeName;
						// Values follow the caller's column order, and unknown names get an empty
						// string, so the row always has columns.Length entries.
						ArrayList			wRow		= new ArrayList();

						for (int i=0; i<columns.Length; i++)
						{
							if (columns[i].CompareTo("CATALOG_NAME") == 0)
							{
								wRow.Add(catalogName);
							}
							else if (columns[i].CompareTo("DESCRIPTION") == 0)
							{
								wRow.Add("");
							}
							else if (columns[i].CompareTo("CUBE_NAME") == 0)
							{
								wRow.Add(cubeName);
							}
							else if (columns[i].CompareTo("CUBE_CAPTION") == 0)
							{
								wRow.Add(cubeName);
							}
							else if (columns[i].CompareTo("CUBE_TYPE") == 0)
							{
								wRow.Add("");
							}
							else if (columns[i].CompareTo("DESCRIPTION") == 0)
							{
								wRow.Add("");
							}
							else if (columns[i].CompareTo("CREATED_ON") == 0)
							{
								// Creation date and cube GUID are not available from the connector
								// and are reported as null.
								wRow.Add(null);
							}
							else if (columns[i].CompareTo("LAST_SCHEMA_UPDATE") == 0)
							{
								wRow.Add(lastSchemaUpdate);
							}
							else if (columns[i].CompareTo("LAST_DATA_UPDATE") == 0)
							{
								wRow.Add(lastDataUpdate);
							}
							else if (columns[i].CompareTo("SCHEMA_UPDATED_BY") == 0)
							{
								wRow.Add("");
							}
							else if (columns[i].CompareTo("DATA_UPDATED_BY") == 0)
							{
								wRow.Add("");
							}
							else if (columns[i].CompareTo("CUBE_GUID") == 0)
							{
								wRow.Add(null);
							}
							else if (columns[i].CompareTo("ANNOTATIONS") == 0)
							{
								wRow.Add("");
							}
							else if (columns[i].CompareTo("IS_WRITE_ENABLED") == 0)
							{
								// Every cube is reported as write-enabled.
								wRow.Add(true);
							}
							else
							{
								wRow.Add("");
							}
						}

						// The schema rows are sized to the column count and filled by position, so
						// index i in the result matches columns[i].
						rows = new MPCSchemaRows(wRow.Count);
						((MPCSchemaRows)rows).AddRow();
						for (int i=0; i<wRow.Count; i++)
						{
							((MPCSchemaRows)rows).SetRowValue(i, wRow[i]);
						}

					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
							m_driver.Root.MessageStack.Add(ex.InnerException.Message);
						else
							m_driver.Root.MessageStack.Add(ex.Message);
						rows = null;
						return false;
					}
					return rows != null;

				case OlapSchemaType.MDSCHEMA_DIMENSIONS:
					try
					{
						// Restrictions go into fixed slots: catalog at 0, cube at 2, dimension at
						// 3, dimension unique name at 4. Slot 1 is never set and unset slots stay
						// null. For example, catalog "C" and cube "X" give {"C", null, "X", null,
						// null}.
						string[] wRestrict = new string[5];
						for (int i=0; i<restrictions.Length; i++)
						{
							if (restrictions[i].ColumnName == RestrictionColumnName.CATALOG)
							{
								wRestrict[0] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.CUBE)
							{
								wRestrict[2] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.DIMENSION)
							{
								wRestrict[3] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.DIMENSION_UNIQUE_NAME)
							{
								wRestrict[4] = restrictions[i].Constraint;
							}
						}
					
						DataSet dimensions = m_connector.GetMetaData("DIMENSIONS", wRestrict);

						// nRows counts the visible dimensions added so far, so it is also the
						// index of the row being built. The three markers, -1 until found, record
						// the output row of a native type-2 dimension, of the first "accum method"
						// row, and of the row matching the configured measure dimension.
						int nRows = 0;
						int nMADIMRow = -1;
						int nMADIMType2Row = -1;
						int nMADIMAccumRow = -1;

						String sMADIMName = null;
						// The measure dimension attribute is optional; without it the unique-name
						// match below is skipped.
						if (m_connectionString[ConnectionString.Attributes.MeasureDimension] != null)
							sMADIMName =	(string)m_connectionString[ConnectionString.Attributes.MeasureDimension];
						
						// Requested columns that the rowset lacks become empty markers, which
						// later yield null. This keeps each value at the same position as its name
						// in columns.
						string[] wCol = new string[columns.GetLength(0)];

						for (int i = 0 ; i < columns.GetLength(0) ;i++)
						{
							if (dimensions.Tables[0].Columns.Contains(columns[i]))
								wCol[i] = columns[i];

							else wCol[i] = string.Empty;
						}

						// build result
						foreach (DataRow dbRow in dimensions.Tables[0].Rows)
						{

							// Hidden dimensions, and those whose visibility is null, are dropped
							// entirely and do not advance nRows. A rowset without
							// DIMENSION_IS_VISIBLE throws here, and the whole call returns false.
							object aValue = dbRow["DIMENSION_IS_VISIBLE"];

							if (aValue == DBNull.Value) aValue = false;

							if ((bool) aValue)
							{
								ArrayList wRow		= new ArrayList();

								foreach(string col in wCol)
								{
									if (col == string.Empty) { wRow.Add(null); continue;}

									try
									{
										aValue = dbRow[col];

										if (aValue == DBNull.Value)
										{
											if (col.CompareTo("DESCRIPTION") == 0)
											{
												wRow.Add("");
											}
											else if (col.CompareTo("DIMENSION_CARDINALITY") == 0)
											{
												wRow.Add(0);
											}
											// Not correct but better than nothing
											else if (col.CompareTo("DIMENSION_ORDINAL") == 0)
											{
												// The position among visible dimensions is used; for
												// example, the third visible row gets 2.
												wRow.Add( nRows );
											}
											else if (col.CompareTo("DEFAULT_HIERARCHY") == 0)
											{
												// A missing default hierarchy is fetched with a
												// recursive HIERARCHIES call. It is restricted to
												// this catalog, this cube and the value already
												// placed in the second output column, and uses the
												// first hierarchy's unique name or an empty string.
												string[]	wSubCols = {"HIERARCHY_UNIQUE_NAME"};

												Restriction wCATALOG_NAME_Restrict	= new Restriction(RestrictionColumnName.CATALOG, 
													wRestrict[0]);
												Restriction wCUBE_NAME_Restrict		= new Restriction(RestrictionColumnName.CUBE, 
													wRestrict[2]);
												Restriction wDIMENSION_UNIQUE_NAME_Restrict = new Restriction(RestrictionColumnName.DIMENSION_UNIQUE_NAME, 
													(string)wRow[1]);

												Restriction[] wSubRestrict = {wCATALOG_NAME_Restrict, wCUBE_NAME_Restrict, wDIMENSION_UNIQUE_NAME_Restrict};

												ISchemaRows	wSubRows;

												if (GetSchemaMetaData(OlapSchemaType.MDSCHEMA_HIERARCHIES, wSubCols, wSubRestrict, out wSubRows))
												{
													if (wSubRows != null)
													{
														wRow.Add(wSubRows[0][0]);
													}
													else
													{
														wRow.Add("");
													}
												}
												else
													wRow.Add("");
											}
											else
												wRow.Add(null);
										}
										else
										{
												// Capture Measure Dimension
											if (col.CompareTo ( "DIMENSION_TYPE" ) == 0)
											{
												// SAP Measure Dimension
												if ( (short) aValue == 2 )
												{
													// Only the latest native type-2 row is kept; the
													// pass after the loop decides whether it stays the
													// measure dimension.
													nMADIMRow = nRows;
												}
												else
												{

													// Only the first row whose column 0 equals "accum
													// method", ignoring case, is recorded.
													if ( nMADIMAccumRow == -1 && dbRow[0] != DBNull.Value
														&& string.Compare("accum method", (string)dbRow[0], true) == 0 )
													{
														nMADIMAccumRow = nRows;
													}
                    
													// Likewise, only the first case-insensitive match of
													// DIMENSION_UNIQUE_NAME against the configured
													// measure dimension name is recorded.
													if ( nMADIMType2Row == -1 && !String.IsNullOrEmpty( sMADIMName ) && dbRow["DIMENSION_UNIQUE_NAME"] != DBNull.Value && string.Compare(sMADIMName, (string)dbRow["DIMENSION_UNIQUE_NAME"], true) == 0)
													{
														nMADIMType2Row = nRows;
													}

												}
											}
											wRow.Add(aValue);
										}
									}
									catch (Exception)
									{
										// A failure reading one column yields null for that column
										// only; the row is still kept.
										wRow.Add(null);
									}
								}

								// Create Schema rows if they don't exist
								if (rows == null)
								{
									// The result is created from the width of the first visible
									// row. If the rowset is empty or fully hidden, rows stays null
									// and the method returns false.
									rows = new MPCSchemaRows(wRow.Count);
								}
								((MPCSchemaRows)rows).AddRow();
								for (int i = 0; i<wRow.Count;i++)
								{
									((MPCSchemaRows)rows).SetRowValue(i, wRow[i]);
								}
								nRows++;
							}

						}

						// Consider dimensions that emulate the Measure Dimension
						for (int i = 0 ; i < wCol.GetLength(0) ; i++)
						{
							// Runs only when DIMENSION_TYPE was requested, and sets string values
							// in that column. If a configured measure dimension was found, it gets
							// "2" and any native type-2 row gets "0". Otherwise a native type-2
							// row is left as it is. Failing both, the first "accum method" row
							// gets "2", or else row 0 does. For example, a configured match at row
							// 3 and native type 2 at row 1 give row 3 "2" and row 1 "0".
							if (wCol[i] == "DIMENSION_TYPE")
							{	
								if ( nMADIMType2Row != -1 )
								{
									((MPCSchemaRow)rows[nMADIMType2Row]).SetValue(i, "2");
									if (nMADIMRow == -1) break;
									((MPCSchemaRow)rows[nMADIMRow]).SetValue(i, "0");
									break;
								}
								else if (nMADIMRow != -1)
								{
									nMADIMRow = 0;
									break;
								}
								else if ( nMADIMAccumRow != -1 )
								{
									((MPCSchemaRow)rows[nMADIMAccumRow]).SetValue(i, "2");
									break;
								}
								else
								{
									((MPCSchemaRow)rows[0]).SetValue(i, "2");
									break;
								}
							}
						}
                    
					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
							m_driver.Root.MessageStack.Add(ex.InnerException.Message);
						else
							m_driver.Root.MessageStack.Add(ex.Message);

						rows = null;
						return false;

					}
					return rows != null;

				case OlapSchemaType.MDSCHEMA_HIERARCHIES:
					try
					{
						// Six slots: catalog 0, cube 2, dimension unique name 3, hierarchy 4,
						// hierarchy unique name 5. Slot 1 stays null and a DIMENSION restriction
						// is ignored in this branch.
						string[] wRestrict = new string[6];
						for (int i=0; i<restrictions.Length; i++)
						{
							if (restrictions[i].ColumnName == RestrictionColumnName.CATALOG)
							{
								wRestrict[0] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.CUBE)
							{
								wRestrict[2] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.DIMENSION_UNIQUE_NAME)
							{
								wRestrict[3] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.HIERARCHY)
							{
								wRestrict[4] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.HIERARCHY_UNIQUE_NAME)
							{
								wRestrict[5] = restrictions[i].Constraint;
							}
						}
					
						DataSet hierarchies = m_connector.GetMetaData("HIERARCHIES", wRestrict);

						string[] wCol = new string[columns.GetLength(0)];

						for (int i = 0 ; i < columns.GetLength(0) ;i++)
						{
							if (hierarchies.Tables[0].Columns.Contains(columns[i]))
								wCol[i] = columns[i];

							else wCol[i] = string.Empty;
						}

						int nRows = 0;

						foreach (DataRow dbRow in hierarchies.Tables[0].Rows)
						{

							// Hierarchies are filtered on the DIMENSION_IS_VISIBLE column of the
							// hierarchy rowset, with null counted as hidden.
							object aValue = dbRow["DIMENSION_IS_VISIBLE"];

							if (aValue == DBNull.Value) aValue = false;

							if ((bool) aValue)
							{
								ArrayList wRow		= new ArrayList();

								foreach ( string col in wCol)
								{

									if (col == string.Empty) { wRow.Add(null); continue;}

									try
									{
										aValue = dbRow[col];

										if (aValue == DBNull.Value)
										{
											if (col.CompareTo("DESCRIPTION") == 0)
											{
												wRow.Add("");
											}
											else if (col.CompareTo("HIERARCHY_CARDINALITY") == 0)
											{
												// Defaults keep each column's type: uint zero for
												// cardinality, short zero for structure, and empty
												// strings for text columns.
												wRow.Add((uint) 0);
											}
											else if (col.CompareTo("STRUCTURE") == 0)
											{
												wRow.Add((short) 0);
											}
											else if (col.CompareTo("DEFAULT_MEMBER") == 0)
											{
												wRow.Add("");
											}	
											else if (col.CompareTo("ALL_MEMBER") == 0)
											{
												wRow.Add("");
											}
											else if (col.CompareTo("HIERARCHY_GUID") == 0)
											{
												wRow.Add(null);
											}
											else if (col.CompareTo("ANNOTATIONS") == 0)
											{
												wRow.Add("");
											}	
											else if (col.CompareTo("HIERARCHY_DISPLAY_FOLDER") == 0)
											{
												wRow.Add("");
											}	
											else if (col.CompareTo("HIERARCHY_ORIGIN") == 0)
											{
												wRow.Add(null);
											}	
											else
												wRow.Add(null);
										}
										else
										{
											// HIERARCHY_GUID comes back as null even when the
											// rowset holds a value, so both branches agree on it.
											if (col.CompareTo("HIERARCHY_GUID") == 0)
											{
												wRow.Add(null);
											}
											else
												wRow.Add(aValue);
										}
									}
									catch (Exception e)
									{
										wRow.Add(null);
									}
								}
								if ( wRestrict[3] == null || 
									wRestrict[3].CompareTo((string) wRow[0]) != 0)
								{
									if (rows == null)
									{
										rows = new MPCSchemaRows(wRow.Count);
									}
									((MPCSchemaRows)rows).AddRow();
									for (int i = 0; i<wRow.Count;i++)
									{
										((MPCSchemaRows)rows).SetRowValue(i, wRow[i]);
									}
									nRows++;
								}
							}
						}
					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
							m_driver.Root.MessageStack.Add(ex.InnerException.Message);
						else
							m_driver.Root.MessageStack.Add(ex.Message);

						rows = null;
						return false;

					}
					return rows != null;

				case OlapSchemaType.MDSCHEMA_MEMBERS:
					try
					{

						// Only a MEMBER_UNIQUE_NAME restriction is noted here, and when several
						// are given the last one wins. All restrictions are still passed on to
						// GetDataReader.
						bool wRestrict = false;
						string wstrMember = null;

						for (int i=0; i<restrictions.Length; i++)
						{
							if (restrictions[i].ColumnName == RestrictionColumnName.MEMBER_UNIQUE_NAME)
							{
								wRestrict = true;
								wstrMember = restrictions[i].Constraint;							
							}
						}
										
						// These column names are passed as dataTableIn, which defines the columns
						// the members reader exposes.
						DataTable wParams = new DataTable();
						wParams.Columns.Add("MEMBER_UNIQUE_NAME");
						wParams.Columns.Add("MEMBER_CAPTION");
						wParams.Columns.Add("PARENT_UNIQUE_NAME");
						wParams.Columns.Add("CHILDREN_CARDINALITY");
						wParams.Columns.Add("GRAYED");
						wParams.Columns.Add("NOT_SELECTABLE");
						wParams.Columns.Add("LEVEL_NUMBER");
						wParams.Columns.Add("LEVEL_UNIQUE_NAME");

						// GetDataReader returns null when no dimension unique name restriction is
						// given, and then no rows are built and false results. When it throws, the
						// catch also turns that into false.
						SchemaMembersReader reader = (SchemaMembersReader) GetDataReader(OlapSchemaType.MDSCHEMA_MEMBERS, wParams, restrictions, 0);

						if (reader != null)
						{
							while (reader.Read())
							{
								ArrayList wRow		= new ArrayList();
								string wstrMemberUniqueName = null;

								// build result
								foreach(string col in columns)
								{
									try
									{
										// GetColumnIndex gives -1 for a column the reader lacks,
										// and that position becomes null.
										int nColumn = reader.GetColumnIndex(col);

										if (nColumn == -1)
										{
											wRow.Add(null);
										}
										else
										{
											object aValue = reader.GetItem(nColumn);

											if (aValue == DBNull.Value)
											{
												if (col.CompareTo("DESCRIPTION") == 0)
												{
													wRow.Add("");
												}
												else
												{
													wRow.Add(null);
												}
											}
											else
												wRow.Add(aValue);
										}

									}
									catch (Exception)
									{
										// An error reading a column falls back to the same
										// defaults as a DBNull value: an empty description, null
										// otherwise.
										if (col.CompareTo("DESCRIPTION") == 0)
										{
											wRow.Add("");
										}
										else
										{
											wRow.Add(null);
										}
									}
								}

								// Keep only the requested member
								if ( wRestrict )
								{
									// Rows whose unique name does not equal the restricted member
									// are skipped. The comparison is ordinal and case-sensitive.
									int nColumn = reader.GetColumnIndex("MEMBER_UNIQUE_NAME");
									object aValue = reader.GetItem(nColumn);
									wstrMemberUniqueName = aValue as string;

									if (wstrMemberUniqueName != wstrMember)
									{
										continue;
									}
								}

								// Create Schema rows if they don't exist
								if (rows == null)
								{
									rows = new MPCSchemaRows(wRow.Count);
								}
								((MPCSchemaRows)rows).AddRow();
								for (int i = 0; i<wRow.Count;i++)
								{
									((MPCSchemaRows)rows).SetRowValue(i, wRow[i]);
								}
							}
							reader.Close();
						}

					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
							m_driver.Root.MessageStack.Add(ex.InnerException.Message);
						else
							m_driver.Root.MessageStack.Add(ex.Message);

						rows = null;
						return false;

					}
					return rows != null;

				case OlapSchemaType.MDSCHEMA_LEVELS:
					try
					{
						// Five slots: catalog 0, cube 2, dimension unique name 3, hierarchy unique
						// name 4. Level rows are not filtered by visibility, and a requested
						// column missing from the rowset throws inside the inner try and comes out
						// as null.
						string[] wRestrict = new string[5];
						for (int i=0; i<restrictions.Length; i++)
						{
							if (restrictions[i].ColumnName == RestrictionColumnName.CATALOG)
							{
								wRestrict[0] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.CUBE)
							{
								wRestrict[2] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.DIMENSION_UNIQUE_NAME)
							{
								wRestrict[3] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.HIERARCHY_UNIQUE_NAME)
							{
								wRestrict[4] = restrictions[i].Constraint;
							}
						}
							
						DataSet levels = m_connector.GetMetaData("LEVELS", wRestrict);

						// build result
						int nRows = 0;

						foreach (DataRow dbRow in levels.Tables[0].Rows)
						{
							ArrayList wRow		= new ArrayList();

							foreach(string col in columns)
							{
								try
								{
									object aValue = dbRow[col];

									if (aValue == DBNull.Value)
									{
										if (col.CompareTo("DESCRIPTION") == 0)
										{
											wRow.Add("");
										}
										else if (col.CompareTo("LEVEL_CARDINALITY") == 0)
										{
											// Missing level cardinality defaults to a uint zero,
											// matching the type used for hierarchy cardinality.
											wRow.Add((uint) 0);
										}
										else if (col.CompareTo("LEVEL_GUID") == 0)
										{
											wRow.Add(null);
										}
										else
											wRow.Add(null);
									}
									else
										wRow.Add(aValue);
								}
								catch (Exception e)
								{
									wRow.Add(null);
								}
							}

							// Create Schema rows if they don't exist
							if (rows == null)
							{
								rows = new MPCSchemaRows(wRow.Count);
							}
							((MPCSchemaRows)rows).AddRow();
							for (int i = 0; i<wRow.Count;i++)
							{
								((MPCSchemaRows)rows).SetRowValue(i, wRow[i]);
							}
							nRows++;
						}
					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
							m_driver.Root.MessageStack.Add(ex.InnerException.Message);
						else
							m_driver.Root.MessageStack.Add(ex.Message);

						rows = null;
						return false;
					}
					return rows != null;

				case OlapSchemaType.MDSCHEMA_PROPERTIES:
					try
					{
						// Uses the same six-slot layout as HIERARCHIES: catalog 0, cube 2,
						// dimension unique name 3, hierarchy 4, hierarchy unique name 5.
						string[] wRestrict = new string[6];

						for (int i=0; i<restrictions.Length; i++)
						{
							if (restrictions[i].ColumnName == RestrictionColumnName.CATALOG)
							{
								wRestrict[0] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.CUBE)
							{
								wRestrict[2] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.DIMENSION_UNIQUE_NAME)
							{
								wRestrict[3] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.HIERARCHY)
							{
								wRestrict[4] = restrictions[i].Constraint;
							}
							else if (restrictions[i].ColumnName == RestrictionColumnName.HIERARCHY_UNIQUE_NAME)
							{
								wRestrict[5] = restrictions[i].Constraint;
							}
						}
					
						DataSet properties = m_connector.GetMetaData("PROPERTIES", wRestrict);

						// build result
						foreach (DataRow dbRow in properties.Tables[0].Rows)
						{
							ArrayList wRow		= new ArrayList();

							foreach(string col in columns)
							{
								try
								{
									object aValue = dbRow[col];

									if (aValue == DBNull.Value)
									{
										if (col.CompareTo("PROPERTY_NAME") == 0)
										{
											wRow.Add("");
										}
										else if (col.CompareTo("PROPERTY_CAPTION") == 0)
										{
											wRow.Add("");
										}
										else if (col.CompareTo("DESCRIPTION") == 0)
										{
											wRow.Add("");
										}
										else if (col.CompareTo("DATA_TYPE") == 0)
										{
											// A missing DATA_TYPE defaults to 130, the code that
											// ResolveDBType maps to String. A missing
											// PROPERTY_TYPE defaults to 1.
											wRow.Add((uint) 130);
										}
										else if (col.CompareTo("PROPERTY_TYPE") == 0)
										{
											wRow.Add((uint) 1);
										}
										else if (col.CompareTo("CHARACTER_MAXIMUM_LENGTH") == 0)
										{
											// Length defaults are long zeros, while precision and
											// scale defaults are int zeros.
											wRow.Add((long) 0);
										}
										else if (col.CompareTo("CHARACTER_OCTET_LENGTH") == 0)
										{
											wRow.Add((long) 0);
										}
										else if (col.CompareTo("NUMERIC_PRECISION") == 0)
										{
											wRow.Add(0);
										}
										else if (col.CompareTo("NUMERIC_SCALE") == 0)
										{
											wRow.Add(0);
										}
										else
										{
											wRow.Add(null);
										}
									}
									else
									{
										wRow.Add(aValue);
									}
								}
								catch (Exception e)
								{
									wRow.Add(null);
								}
							}

							// Create Schema rows if they don't exist
							if (rows == null)
							{
								rows = new MPCSchemaRows(wRow.Count);
							}
							((MPCSchemaRows)rows).AddRow();
							for (int i = 0; i<wRow.Count;i++)
							{
								((MPCSchemaRows)rows).SetRowValue(i, wRow[i]);
							}
						}
					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
							m_driver.Root.MessageStack.Add(ex.InnerException.Message);
						else
							m_driver.Root.MessageStack.Add(ex.Message);

						rows = null;
						return false;
					}
					return rows != null;

				default:
					// Other schema types return false with rows left null.
					return false;
			}
		}	// End of GetSchemaMetaData.




	//*******************************************************************************
		/// <summary> 
		/// Resolve DB type.
		/// </summary>
		//*******************************************************************************
		public System.Type ResolveDBType(int dbType)
		{
			System.Type result;

			// Only three codes are mapped. Any other code gives null, so callers have to handle a
			// null type.
			switch (dbType)
			{
				case 2:
				{
					result = typeof(System.Int32);
					break;
				}
				case 3:
				{
					result = typeof(System.Boolean);
					break;
				}
				case 130:
				{
					result = typeof(System.String);
					break;
				}
				default:
				{
					result = null;
					break;
				}
			}
			return result;
		}	// End of ResolveDBType.

	//*******************************************************************************
		/// <summary> 
		/// Create table with available columns.
		/// </summary>
		//*******************************************************************************
		public DataTable GetAvailableColumns(OlapSchemaType schema, Restriction[] restrictions)
		{
			// Restrictions are not consulted, so the columns depend only on the schema type.
			// Columns are added with the default String type, and any type not listed gives a
			// table with no columns.
			DataTable result = new DataTable();

			switch (schema)
			{
				case OlapSchemaType.MDSCHEMA_CATALOGS:
				{
					result.Columns.Add("CATALOG_NAME");
					break;
				}
				case OlapSchemaType.MDSCHEMA_CUBES:
				{
					result.Columns.Add("CATALOG_NAME");
					result.Columns.Add("CUBE_NAME");
					result.Columns.Add("CUBE_CAPTION");
					result.Columns.Add("LAST_SCHEMA_UPDATE");
					result.Columns.Add("LAST_DATA_UPDATE");
					break;
				}
				case OlapSchemaType.MDSCHEMA_DIMENSIONS:
				{
					result.Columns.Add("CATALOG_NAME");
				    result.Columns.Add("CUBE_NAME");
					result.Columns.Add("DIMENSION_NAME");
					result.Columns.Add("DIMENSION_CAPTION");
					result.Columns.Add("DIMENSION_UNIQUE_NAME");
					result.Columns.Add("DIMENSION_TYPE");
					result.Columns.Add("IS_VIRTUAL");
					result.Columns.Add("IS_READWRITE");
					result.Columns.Add("DIMENSION_IS_VISIBLE");
					break;
				}
				case OlapSchemaType.MDSCHEMA_HIERARCHIES:
				{
					result.Columns.Add("CATALOG_NAME");
					result.Columns.Add("CUBE_NAME");
					result.Columns.Add("DIMENSION_UNIQUE_NAME");
					result.Columns.Add("HIERARCHY_NAME");
					result.Columns.Add("HIERARCHY_UNIQUE_NAME");
					result.Columns.Add("HIERARCHY_GUID");
					result.Columns.Add("HIERARCHY_CAPTION");
					result.Columns.Add("DIMENSION_TYPE");
					result.Columns.Add("DESCRIPTION");
					result.Columns.Add("IS_VIRTUAL");
					result.Columns.Add("IS_READWRITE");
					result.Columns.Add("DIMENSION_IS_VISIBLE");
					break;
				}
				case OlapSchemaType.MDSCHEMA_LEVELS:
				{
					result.Columns.Add("CATALOG_NAME");
					result.Columns.Add("CUBE_NAME");
					result.Columns.Add("DIMENSION_UNIQUE_NAME");
					result.Columns.Add("HIERARCHY_UNIQUE_NAME");
					result.Columns.Add("LEVEL_NAME");
					result.Columns.Add("LEVEL_UNIQUE_NAME");
					result.Columns.Add("LEVEL_CAPTION");
					result.Columns.Add("LEVEL_NUMBER");
					result.Columns.Add("LEVEL_TYPE");
					break;
				}
			}
			return result;
		}	// End of GetAvailableColumns.


		#endregion		//ODBO Schema Functions

		#region ODBO Flash Functions

	//*******************************************************************************
		/// <summary> 
		/// Execute a query and return a data reader.
		/// </summary>
		//*******************************************************************************
		public IODBODataReader GetDataReader(OlapSchemaType GUIDSchema, DataTable dataTableIn, 
			Restriction[] restrictions, int granularity)
		{
			// Only MEMBERS is handled; every other schema type falls through to the final throw.
			if (!m_bConnected)
			{
				throw m_exceptions.Create("GetDataReader failed. Not connected.");
			}

			if (GUIDSchema == OlapSchemaType.MDSCHEMA_MEMBERS)
			{

				DataSet wParams = new DataSet();

				wParams.Tables.Add();

				// restrictions list
				List<string> restrictCol = new List<string>();
				int nMemberColumn = -1;
				int nDimensionColumn = -1;
				int nHierarchyColumn = -1;
				string wstrCube = "";

				// HIERARCHY, DIMENSION and MEMBER are always the first three parameter columns,
				// and restrictCol holds their row values at the same indexes 0, 1 and 2.
				wParams.Tables[0].Columns.Add("HIERARCHY");
				restrictCol.Add(null);
				nHierarchyColumn = restrictCol.Count - 1;
				wParams.Tables[0].Columns.Add("DIMENSION");
				restrictCol.Add(null);
				nDimensionColumn = restrictCol.Count - 1;
				wParams.Tables[0].Columns.Add("MEMBER");
				restrictCol.Add(null);
				nMemberColumn = restrictCol.Count - 1;

				for (int i=0; i<restrictions.Length; i++)
				{
					// The tests are separate ifs, so a later restriction of the same kind
					// overwrites an earlier one.
					if  (restrictions[i].ColumnName == RestrictionColumnName.CUBE)
					{
						wstrCube = restrictions[i].Constraint;
					}
					if  (restrictions[i].ColumnName == RestrictionColumnName.DIMENSION_UNIQUE_NAME)
					{
						restrictCol[nDimensionColumn] = restrictions[i].Constraint;
					}
					if  (restrictions[i].ColumnName == RestrictionColumnName.HIERARCHY_UNIQUE_NAME)
					{
						restrictCol[nHierarchyColumn] = restrictions[i].Constraint;
					}
					if  (restrictions[i].ColumnName == RestrictionColumnName.MEMBER_UNIQUE_NAME)
					{
						restrictCol[nMemberColumn] = restrictions[i].Constraint;
						// harvest extra restrictions and insert them here
						wParams.Tables[0].Columns.Add("INCLUDE_BASE");
						restrictCol.Add("TRUE");
						wParams.Tables[0].Columns.Add("NUM_LEVELS");
						restrictCol.Add("1");
						wParams.Tables[0].Columns.Add("SKIP_LEVELS");
						restrictCol.Add("0");
					}
				}

				// must have a dimension name restriction
				if (restrictCol[nDimensionColumn] == null || restrictCol[nDimensionColumn].Length == 0 ) return null;

				// When the hierarchy restriction equals the dimension restriction, the hierarchy
				// value is cleared. For example, dimension "[D]" and hierarchy "[D]" send the row
				// {null, "[D]", member}.
				if (restrictCol[nDimensionColumn] == restrictCol[nHierarchyColumn]) restrictCol[nHierarchyColumn] = null;
				// Row values are added in the same order the columns were added, so each value
				// lands under its parameter name.
				wParams.Tables[0].Rows.Add(restrictCol.ToArray());

				// Find matching members for flashing
				DataTable wMembers = m_connector.GetMembers(wstrCube, wParams.Tables[0]);

				// A null member table falls through to the throw below.
				if (wMembers != null)
				{

					SchemaMembersReader reader = new SchemaMembersReader(wMembers, dataTableIn, m_driver.Root);
					
					// A reader that is already closed after construction is returned as null
					// instead of raising an exception.
					return (reader.IsClosed) ? null: reader;
				}
			}
			
			throw m_exceptions.Create("GetDataReader failed.");
		}	// End of GetDataReader.

		/// <summary>
		/// granularity is not used. The reply is parsed as XML and read as tuples, and a null or
		/// empty reply throws.
		/// </summary>
		public IODBODataReader GetDataReader (string query, DataTable dataTableIn, int granularity)
		{

			string wData = m_connector.GetData(query);

			if (wData != null && wData.Length > 0)
			{
				XmlDocument wDoc = new XmlDocument();
				// With a null resolver, loading the document does not fetch external entities or
				// DTDs.
				wDoc.XmlResolver = null;
				wDoc.LoadXml(wData);

				MPCTupleDataReader reader = new MPCTupleDataReader(wDoc, 0, dataTableIn, m_driver.Root);
                
				return (reader.IsClosed) ? null : reader;
			}

			throw m_exceptions.Create("GetDataReader failed.");

		}	// End of GetDataReader.

	//*******************************************************************************
		/// <summary>
		/// Reads a single cell given it's coordinates 
		/// </summary>
		/// <param name="cubeName">Name of the cube</param>
		/// <param name="members">Memeber coordinates</param>
		/// <param name="propertyNames">Property names (empty means list all properties)</param>
		/// <returns>A cell</returns>
		//*******************************************************************************
        public CellProperties ReadSingleCellKPI(string cubeName, IList<string> members, string kpiType, string kpiName)
        {
            // KPI reads are not supported and return the empty result whatever the arguments.
            return CellProperties.Empty;
        }

        public CellProperties ReadSingleCell(string cubeName, IList<string> members, IList<string> propertyNames)
		{
			// An empty member list returns the empty result without sending a query.
			if (members.Count < 1) return CellProperties.Empty;

			try
			{
				// Builds a query with no axes and the members as the slicer tuple. For cube
				// "Sales" and members "[A].[x]" and "[B].[y]", this gives SELECT FROM [Sales]
				// WHERE([A].[x],[B].[y]), followed by any CELL PROPERTIES clause. Members are
				// inserted as raw text.
				StringBuilder sb = new StringBuilder(1024);
				sb.Append("SELECT FROM [");
				sb.Append(cubeName);
				sb.Append("] WHERE(");
				sb.Append(members[0]);
				for (int i = 1; i < members.Count; i++)
				{
					sb.Append(',');
					sb.Append(members[i]);
				}
				sb.Append(')');

				sb.Append(GenerateMdxCellProperties(propertyNames));

				string wData = m_connector.GetData(sb.ToString());

				if(string.IsNullOrEmpty(wData))
					return CellProperties.Empty;

				CellProperties cellProperties = null;
				// The dataset is built without cached dimension rows (null third argument) and is
				// disposed when the block ends.
				using (IODBODataSet dataset = new MPCDataset(wData, m_driver.Root, null))
				{
					if (dataset == null) return CellProperties.Empty;

					using ( IOlapCellDataReader cellReader = dataset.GetCellDataReader() )
					{
						// Only cell 0 is read; if it cannot be positioned, the empty result is
						// returned.
						if (! cellReader.GetCell(0)) return CellProperties.Empty;

						cellProperties = new CellProperties();

						// One property is added per requested name, in request order. Only a value
						// status carries data; null maps to DBValue.Null, and NA, empty and any
						// other status map to DBValue.Empty. An empty name list gives a non-null
						// result with no properties.
						foreach (string propertyname in propertyNames)
						{
							int index = cellReader.GetColumnIndex(propertyname);
							switch (cellReader.GetCellStatus(index))
							{
								case CellStatus.CELL_STATUS_NULL:
									cellProperties.AddProperty(new CellProperty(propertyname, DBValue.Null));
									break;
								case CellStatus.CELL_STATUS_VALUE:
									cellProperties.AddProperty(new CellProperty(propertyname,DBValue.FromObject(cellReader.GetItem(index))));
									break;
								case CellStatus.MAS_CELL_STATUS_NA:
								case CellStatus.MAS_CELL_STATUS_EMPTY:
									cellProperties.AddProperty(new CellProperty(propertyname, DBValue.Empty));
									break;
								default:
									cellProperties.AddProperty(new CellProperty(propertyname, DBValue.Empty));
									break;
							}

						}
					}
				}
				return cellProperties;
			}
			catch (Exception ex)
			{
				// Failures are reported to the message stack and the empty result is returned.
				if (ex.InnerException != null)
					m_driver.Root.MessageStack.Add(ex.InnerException.Message);
				else
					m_driver.Root.MessageStack.Add(ex.Message);
			}
			return CellProperties.Empty;

		}	// End of ReadSingleCell.

		/// <summary>
		/// Member lists with several entries become axes and single members become the slicer.
		/// cellCount receives the total coordinate count of the result's axes.
		/// </summary>
		public IOlapCellDataReader GetSliceCells(string cubeName, IList<IList<string>> members, IList<string> propertyNames, ref int cellCount)
		{

			IList<string> axisDefinitions = new List<string>();
			IList<string> sliceDefinitions = new List<string>();
			GetSliceAndAxisDefinition(members, axisDefinitions, sliceDefinitions);

			StringBuilder query = new StringBuilder(1024);
			query.Append("SELECT ");

			// Each axis becomes a braced set on AXIS(i). For example, axes "[A].[1],[A].[2]" and
			// "[B].[1],[B].[2]" with slicer "[C].[x]" give SELECT {[A].[1],[A].[2]} on
			// AXIS(0),{[B].[1],[B].[2]} on AXIS(1) FROM cube WHERE ([C].[x]).
			for (int i = 0; i < axisDefinitions.Count; ++i)
			{
				if (i != 0)
				{
					query.Append(',');
				}
				query.Append('{');
				query.Append(axisDefinitions[i]);
				query.Append("} on AXIS(");
				query.Append(i.ToString());
				query.Append(')');
			}
			query.Append(" FROM ");
			// The cube name is appended as given, with no brackets added, unlike ReadSingleCell.
			query.Append(cubeName);

			if (sliceDefinitions.Count > 0)
			{
				query.Append(" WHERE (");
				for (int i = 0; i < sliceDefinitions.Count; ++i)
				{
					if (i != 0)
					{
						query.Append(',');
					}
					query.Append(sliceDefinitions[i]);
				}
				query.Append(')');
			}

			query.Append(GenerateMdxCellProperties(propertyNames));

			try
			{
				string wData = m_connector.GetData(query.ToString());

				if(wData != null && wData.Length >0)
				{
					using ( IODBODataSet dataset = new MPCDataset(wData, m_driver.Root, null) )
					{
						if (dataset != null)
						{
							IOlapCellDataReader cellreader = dataset.GetCellDataReader();
							// cellCount is set only after a non-empty reply is parsed; otherwise
							// the caller's value is left unchanged and null is returned.
							cellCount = AxisInfo.GetTotalCoordinates(dataset.GetAxisInfo());
							return (cellreader == null || cellreader.IsClosed) ? null : cellreader;
						}
					}
				}
			}
			catch (Exception)
			{
				// Failures are swallowed without a message, unlike the other read methods.
				return null;
			}
			return null;
		}	// End of GetSliceCells.

		/// <summary>
		/// Each inner list is joined with commas. Lists of two or more become axis definitions,
		/// single members become slicer entries, and empty lists are skipped. With no axis, the
		/// first slicer entry moves to axis 0, so [["[A].[x]"], ["[B].[y]"]] gives axis ["[A].[x]"]
		/// and slicer ["[B].[y]"].
		/// </summary>
		private void GetSliceAndAxisDefinition(IList<IList<string>> members, IList<string> axisDef, IList<string> sliceDef)
		{

			StringBuilder sb = new StringBuilder(1024);

			for (int i = 0; i < members.Count; ++i)
			{
				// The builder is reset for each list, so it can be reused without carrying over
				// text.
				sb.Length = 0;
				for (int j = 0; j < members[i].Count; ++j)
				{
					if (j != 0)
					{
						sb.Append(',');
					}
					sb.Append(members[i][j]);
				}
				if (members[i].Count > 1)
				{
					axisDef.Add(sb.ToString());
				}
				else if (members[i].Count != 0)
				{
					sliceDef.Add(sb.ToString());
				}
			}

			// This keeps at least one axis in the query whenever any member was given.
			if (axisDef.Count == 0 && sliceDef.Count != 0)
			{
				axisDef.Add(sliceDef[0]);
				sliceDef.RemoveAt(0);
			}
		}	// End of GetSliceAndAxisDefinition.
		#endregion		//ODBO Flash Functions

		#region ODBO Write Functions

	//*******************************************************************************
		/// <summary>
		/// Writes a single cell given it's coordinates 
		/// </summary>
		/// <param name="cubeName">Name of the cube</param>
		/// <param name="members">Memeber coordinates</param>
		/// <param name="value">Value to write</param>
		/// <returns>true if write was ok</returns>
		//*******************************************************************************
		public bool WriteSingleCell(string cubeName, IList<string> members, DBValue value)
		{

			// Runs a query first to learn the dimension unique name for each member, then sends
			// dimensions, members and the numeric value through the connector with the stored full
			// connection string. Any exception gives false, including the null connection string
			// before Connect or after Disconnect.
			try
			{
				string[] dims = GetDimensionsUniqueNames(cubeName, members);
				string[] wMembers = new string[members.Count];
				members.CopyTo(wMembers, 0);
				m_connector.WriteDataValue(m_connectionString.FullString, dims, wMembers, value.GetNumber(), null);

				return true;


			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
					m_driver.Root.MessageStack.Add(ex.InnerException.Message);
				else
					m_driver.Root.MessageStack.Add(ex.Message);
			}

			return false;
		}

	//*******************************************************************************
		/// <summary>
		/// Gets the selected members dimensions unique names.
		/// </summary>
		/// <param name="cubeName">Name of the cube containing the members</param>
		/// <param name="members">List of selected members</param>
		/// <returns>An array of dimensions containing the selecte members (in the same order)</returns>
		//*******************************************************************************
		private String [] GetDimensionsUniqueNames(string cubeName, IList<string> members)
		{
			// Builds the same slicer-only query as ReadSingleCell, but without brackets around the
			// cube name.
			StringBuilder sb = new StringBuilder();
			sb.Append("Select From ");
			sb.Append(cubeName);
			sb.Append(" Where(");
			bool nfirst = false;
			foreach (string s in members)
			{
				if (nfirst)
				{
					sb.Append(',');
				}
				else
				{
					nfirst = true;
				}
				sb.Append(s);
			}
			sb.Append(')');

			IODBODataSet ds = null;

			try
			{
                // GetDataset throws when the reply is empty, and that exception passes through to
                // WriteSingleCell's catch.
                ds = GetDataset(sb.ToString());
				if (ds != null)
				{
					// The return value of GetAxisInfo is discarded; the unique names are then read
					// from the dataset in member order.
					ds.GetAxisInfo();
					IList<string> names = ((MPCDataset)ds).DimensionUniqueNames;

					string [] wNames = new string[names.Count];
					names.CopyTo(wNames, 0);
					ds.Close();

					return wNames;
				}
				// An empty array results when GetDataset returns null for an already closed
				// dataset.
				return new string [] {};
			}
			finally
			{
				if (ds != null)
				{
					ds.Close();
					ds = null;
				}
			}
		}	// End of GetDimensionsUniqueNames.

		#endregion     // ODBO Write Functions

		#region ODBO member properties

	//*******************************************************************************
		/// <summary>
		/// Call GetMultipleMembers and return the result.
		/// </summary>
		//*******************************************************************************
		[Obsolete("Don't call it directly, will be removed. Call it from OlapDatabase!")]
		public bool ReadMultipleMemberGets(MemberInfo.MemberGetParams memberGetParams)
		{
            // Always returns false without reading anything.
            return false;
		}	// End of ReadMultipleMemberGets
  
		/// <summary>
		/// For an exisiting member database return MEMBER_UNIQUE_NAME -> MEMBER_CAPTION
		/// </summary>
		public SimpleMemberInfoResult ReadMembersInfo(MemberInfo.MemberGetParams memberGetParams)
		{
			// Rows are grouped by the stopper member. Each row whose unique name equals the
			// stopper, ignoring case, adds the current group to ret and starts a new one, and the
			// stopper itself is not recorded. For example, A, B, STOP, C, STOP, D gives groups [A,
			// B] and [C]; D is not added.
			SimpleMemberInfoResult ret = new SimpleMemberInfoResult();

			string query = _mdxGenerator.BuildMemberGetMDX(_descriptor, memberGetParams);


			using (IODBODataSet wDataSet = GetDataset(query))
			{
				using (IODBODataReader reader = wDataSet.GetTupleDataReader(0))
				{
					List<SimpleMemberInfo> membersInfo = new List<SimpleMemberInfo>();

					string stopperMember = memberGetParams.StopperMemberName;

					// Column indexes are looked up once before the loop. There is no catch here,
					// so a failing query or a non-string value reaches the caller as an exception.
					int column_MemberUniqueName = reader.GetColumnIndex("MEMBER_UNIQUE_NAME");
					int column_MemberCaption = reader.GetColumnIndex("MEMBER_CAPTION");


					while (reader.Read())
					{
						string memberUniqueName = (string)reader.GetItem(column_MemberUniqueName);

						if (string.Compare(memberUniqueName, stopperMember, true) == 0)
						{
							ret.AddMemberInfors(membersInfo);

							membersInfo = new List<SimpleMemberInfo>();

							continue;
						}

						membersInfo.Add(new SimpleMemberInfo(memberUniqueName, (string)reader.GetItem(column_MemberCaption)));
					}
				}
			}

			return ret;
						

		}

        #endregion 

		#region Read / Write cell properties

	//*******************************************************************************
		/// <summary>
		/// Read member properties.
		/// </summary>
		//*******************************************************************************
		public bool ReadMemberProperties (
			string cube,
			List<string> members,
			List<string> properties,
			out List<CellProperties> propertyValues)
		{
			// propertyValues is created first, so it is non-null even on failure. members[0] is
			// read directly, so an empty list throws, is reported, and gives false.
			propertyValues = new List<CellProperties>();

			try
			{
				// Builds, for example, SELECT {[A].[x],[A].[y]} DIMENSION PROPERTIES P1,P2 ON
				// AXIS(0) FROM [Cube].
				StringBuilder sb = new StringBuilder(1024);
				sb.Append("SELECT {");
				sb.Append(members[0]);
				for ( int i = 1 ; i < members.Count ; i++)
				{
					sb.Append(',');
					sb.Append(members[i]);
				}
				sb.Append("} DIMENSION PROPERTIES ");
				for ( int i = 0 ; i < properties.Count ; i++ )
				{
					if (i > 0 )
						sb.Append(",");
					sb.Append(properties[i]);
				}
				sb.Append(" ON AXIS(0) FROM [");
				sb.Append(cube);
				sb.Append("]");

				string wData = m_connector.GetData(sb.ToString());

				if (wData != null && wData.Length > 0)
				{
					// Setup Reader
					XmlDocument requestContent = new XmlDocument();
					requestContent.XmlResolver = null;
					requestContent.LoadXml(wData);
					MPCTupleDataReader reader = new MPCTupleDataReader(requestContent, 0, null, m_driver.Root);

 					if (reader != null)
					{
 						int rowno = 0;
						while (reader.Read()) 
						{
							// Each tuple yields a CellProperties starting with MEMBER_UNIQUE_NAME,
							// followed by one entry per requested property in request order.
							string memberName = (string) reader.GetItem(reader.GetColumnIndex("MEMBER_UNIQUE_NAME"));
							CellProperties cellProperties = new CellProperties();
							cellProperties.AddProperty(new CellProperty("MEMBER_UNIQUE_NAME", DBValue.FromObject(memberName)));

							for ( int i = 0 ; i < properties.Count; i++)
							{
								cellProperties.AddProperty(new CellProperty(properties[i], DBValue.FromObject(reader.GetItem(reader.GetColumnIndex(properties[i])))));
							}
							propertyValues.Add(cellProperties);
							rowno ++;
							if (rowno > members.Count) break;
						}

						// True is returned once the reply is parsed, even when no tuple was read.
						reader.Close();
						return true;
					}
 				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
					m_driver.Root.MessageStack.Add(ex.InnerException.Message);
				else
					m_driver.Root.MessageStack.Add(ex.Message);
			}

			return false;
		}	// End of ReadMemberProperties.

		#endregion		// Read / Write cell properties

		#region ODBO Tabular Dataset
	//*******************************************************************************
		/// <summary>
		/// Get dataset as a result of query.
		/// </summary>
		//*******************************************************************************
		public IODBODataSet GetDataset(string query)
		{
			// Each parsed dataset is given the cached dimension rows for this connection's current
			// catalog and cube. These rows can be null when the DIMENSIONS lookup failed.
			string wData = m_connector.GetData(query);

			if (wData != null && wData.Length > 0)
			{
				ISchemaRows rows;
				// The cache is static, so every connection shares it, and its key joins the
				// catalog and cube names that this connection's last CUBES or CATALOGS schema
				// call stored. For example, catalog "C" and cube "X" give the key "CX". The
				// dimension rows are cached only when the lookup succeeds, so a failed lookup is
				// tried again on the next call.
				string catalogName = s_CatalogName;
				string cubeName = s_CubeName;
				string cacheKey = catalogName + cubeName;
				bool cached;
				// The DIMENSIONS query runs outside the lock. Two connections missing the same key
				// can therefore both query it, and the later store wins.
				lock (s_RowsCache)
				{
					cached = s_RowsCache.TryGetValue(cacheKey, out rows);
				}
				if (!cached)
				{
					string[] cols = new string[2];
					cols[0] = "DIMENSION_NAME";
					cols[1] = "DIMENSION_UNIQUE_NAME";
					Restriction catalog = new Restriction(RestrictionColumnName.CATALOG, catalogName);
					Restriction cube = new Restriction(RestrictionColumnName.CUBE, cubeName);
					Restriction[] restr = { catalog, cube };

					// This needs a connected connection, because GetSchemaMetaData returns false
					// otherwise and nothing is cached.
					bool ok = GetSchemaMetaData(OlapSchemaType.MDSCHEMA_DIMENSIONS, cols, restr, out rows);
					// save the rows, so that GetSchemaMetaData is called oly once
					if (ok)
					{
						lock (s_RowsCache)
						{
							s_RowsCache[cacheKey] = rows;
						}
					}
				}

				
				MPCDataset res = new MPCDataset(wData, m_driver.Root, rows);

				if (res != null)
				{
					// A dataset already closed after parsing is returned as null rather than
					// raising an exception.
					return (res.IsClosed) ? null : res;
				}
			}

			throw m_exceptions.Create("GetDataset failed.");
		}	// End of GetDataset.

		#endregion		// ODBO Tabular Dataset

		#region ANSI SQL Transaction

	//*******************************************************************************
		public IntPtr PassInit()
		{
			// Pass-through calls are not supported and return IntPtr.Zero.
			return IntPtr.Zero;
		}	// End of PassInit.

	//*******************************************************************************
		public IntPtr PassCommand()
		{
			return IntPtr.Zero;
		}	// End of PassCommand.

	//*******************************************************************************
		public IntPtr PassTransaction()
		{
			return IntPtr.Zero;
		}	// End of PassTransaction.

	//*******************************************************************************
        public bool StartTransaction()
        {
            // Transactions are not supported: start, commit and abort return false, and
            // IsTransactionStarted is always false.
            return false;
		}	// End of StartTransaction.

	//*******************************************************************************
		public bool CommitTransaction()
		{
			return false;
		}	// End of CommitTransaction.

	//*******************************************************************************
		public bool AbortTransaction()
		{
			return false;
		}	// End of AbortTransaction.

	//*******************************************************************************
		public bool IsTransactionStarted 
		{
			get
			{
				return false;
			}
		}

		#endregion		// ANSI SQL Transaction

		#region Execute Query

	//*******************************************************************************
		public bool ExecuteUpdateQuery (string query)
		{
			// Success means only that the connector returned a non-empty reply. The content is not
			// inspected, and exceptions from GetData reach the caller.
			bool result = false;

			string wData = m_connector.GetData(query);

			if (wData != null && wData.Length > 0)
			{
				result = true;
			}
			return result;
		}	// End of ExecuteUpdateQuery.

	//*******************************************************************************
		public bool ExecuteQueryNoResult (string query)
		{
			
			// Returns true whenever GetData does not throw, whatever it returns; exceptions are
			// swallowed without a message.
			try 
			{
				m_connector.GetData(query);
				return true;
			} 
			catch(Exception) 
			{
			}
			return false;
		}	// End of ExecuteQueryNoResult.

		#endregion		// Execute Query

		#region ShareDB

	//*******************************************************************************
		public bool CloseSharedConnection()
		{
			// Shared connections are not supported, so this returns false.
			return false;
		}	// End of CloseSharedConnection.

		#endregion			// ShareDB

		#region Cube Note
	//*******************************************************************************
		public bool PutCellNote (string cube, List<string> members, string sValue)
		{
			// Cell notes and attribute writes are not supported; these methods return false
			// without contacting the connector.
			return false;
		}



	//*******************************************************************************
		public bool DeleteCellNote (string cube, List<string> members)
		{
			return false;
		}	// End of DeleteCellNote.

        //*******************************************************************************
        public bool SetAttributeValue(string cube, string dim, string elementFor, string field, string valueToBeWritten)
        {
            return false;

        }	// End of SetAttributeValue

		#endregion	// Cube Note

		#endregion

		private string GenerateMdxCellProperties(IList<string> cellPropertyNames)
		{
			// An empty name list adds no clause, so callers can append the result unconditionally.
			if (cellPropertyNames.Count == 0) return string.Empty;

			bool first = true;

			// The clause starts with a space so it can follow the slicer directly. For example,
			// ["VALUE", "FORMATTED_VALUE"] gives " CELL PROPERTIES VALUE, FORMATTED_VALUE".
			StringBuilder sb = new StringBuilder(128);
			sb.Append(" CELL PROPERTIES ");
			foreach (string cellPropName in cellPropertyNames)
			{
				if (first)
				{
					first = false;
					sb.Append(cellPropName);
				}
				else
				{
					sb.Append(", ");
					sb.Append(cellPropName);
				}
			}
			return sb.ToString();
		}
	}
}
