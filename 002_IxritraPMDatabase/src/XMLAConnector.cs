/*
 * Connects the planning client to Analysis Services through ADOMD.NET. It runs MDX and returns the
 * raw XML cell set, reads schema rowsets, loads member lists into a parent-linked table, and
 * writes dimension changes and cell data back. Connect only stores a connection string, and every
 * data method opens, uses and disposes its own AdomdConnection, so no connection lives between
 * calls. GetFormulas runs a query, then turns member calculations from the ModelManagerService and
 * parent/child rollups into Excel-style cell formulas laid out row-major over the query grid.
 * WriteStructureAndData creates and moves members inside one transaction, then saves cell values
 * by top-down spreading, translating references to new members through a shared name map.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Net;
using System.Security;
using System.Security.Principal;

using Microsoft.AnalysisServices.AdomdClient;

using Ixritra.PM.Database.ModelManagerService;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Planning;
using Ixritra.PM.MemberSelection;

namespace Ixritra.PM.Database
{
	/// <summary>
	/// Data source connector that works against Analysis Services through ADOMD.NET/XMLA.
	/// </summary>
	public partial class XMLAConnector: IDataSourceConnector
	{
		#region private fields

		/// <summary>
		/// Placeholders: {0} cube name, {1} parent member unique name, {2} bracketed name of the
		/// new member, {3} numeric key; AddNewMembers appends further ",[Property] = 'value'" pairs
		/// after the key.
		/// </summary>
		private const string _createMemberMDX = @"ALTER CUBE [{0}] CREATE DIMENSION MEMBER {1}.{2}, KEY={3}";
		/// <summary>
		/// Placeholders: {0} cube, {1} member being moved, {2} new parent; MoveMembers runs this
		/// first and then a separate property update.
		/// </summary>
		private const string _moveMemberWithDescendentsMDX = "ALTER CUBE [{0}] MOVE DIMENSION MEMBER {1} WITH DESCENDANTS UNDER {2}";
		/// <summary>
		/// Ends with a space because MoveMembers appends the ",[MemOrder] = ..." and other property
		/// assignments directly after the member name.
		/// </summary>
		private const string _updateMemberPropertyMDX = "ALTER CUBE [{0}] UPDATE DIMENSION MEMBER {1} ";
		private const string _newMemberUniqueName = "{0}.&[{1}]";

		/// <summary>
		/// XMLA Update that sets the MemberDescription attribute of one dimension row: {0}
		/// database, {1} cube, {2} dimension, {3} caption, {4} member key, with the row matched
		/// through the attribute named "&lt;cube&gt; - &lt;dimension&gt; - Key". AddNewMembers
		/// fills the text slots with XML-escaped values and uses this only when the caption cannot
		/// be set in the MDX create statement.
		/// </summary>
		private const string _updateMemberDescription2005 = "<Update xsi:type=\"Insert\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\">" +
																"<Object>" +
																	"<Database>{0}</Database>" +
																	"<Cube>{1}</Cube>" +
																	"<Dimension>{2}</Dimension>" +
																"</Object>" +
																"<Attributes>" +
																	"<Attribute>" +
																		"<AttributeName>MemberDescription</AttributeName>" +
																		"<Name>{3}</Name>" +
																	"</Attribute>" +
																"</Attributes>" +
																"<Where>" +
																	"<Attribute>" +
																		"<AttributeName>{1} - {2} - Key</AttributeName>" +
																		"<Keys>" +
																		"<Key>{4}</Key>" +
																	"</Keys>" +
													                "</Attribute>" +
															    "</Where>" +
														    "</Update>";

		#endregion

		#region private & protected variables

		/// <summary>
		/// Values equal the indexes of CellSet.Axes, so an (int) cast selects the column axis (0)
		/// or the row axis (1) directly.
		/// </summary>
		private enum AxisPosition
		{
			Columns = 0,
			Rows = 1
		}

		/// <summary>
		/// Created by PrepareForMemberFormulas and read by GetMemberFormulas, so a formula request
		/// must prepare it before any hierarchy is processed.
		/// </summary>
		private ModelManagerService.ModelManagerService _modelManagerService;
		/// <summary>
		/// Stored by Connect and cleared by Disconnect; the parameterless interface methods pass it
		/// to the overloads that take a connection string.
		/// </summary>
		protected string _connectionString;
		/// <summary>
		/// Syntax in which member calculations from the ModelManagerService are parsed before being
		/// output as Excel formulas.
		/// </summary>
		protected Expression.SyntaxTypes _formulaSyntaxType = Expression.SyntaxTypes.MDX;
		/// <summary>
		/// Switched off by ProcessConnectionString when the connection string carries a DimCaptions
		/// value starting with Name.
		/// </summary>
		protected bool _useDescriptions = true;
		#endregion

		#region constructor/destructor

		public XMLAConnector()
		{
		}
		#endregion
		#region public IDataSourceConnector methods

		/// <summary>
		/// No connection is opened here; the string is only kept for later calls, each of which
		/// opens its own connection.
		/// </summary>
		public void Connect( string connectionString )
		{
			_connectionString = connectionString;
		}

		public void Disconnect()
		{
			// After this, GetData through the interface throws ArgumentNullException, because it
			// rejects an empty connection string.
			_connectionString = String.Empty;
		}

		public string GetData( string mdx )
		{
			return this.GetData(this._connectionString, mdx);
		}

		public string[] GetFormulas( 
			string mdxQuery, int rowOffset, int colOffset, 
			CredentialCache mmsCredCache, string mmsURL )
		{
			return this.GetFormulas(this._connectionString, mdxQuery, rowOffset, colOffset, mmsCredCache, mmsURL);
		}

		public DataSet GetMetaData( string schema, Object[] restrictions )
		{
			return GetMetaData( this._connectionString, schema, restrictions );
		}

		public void WriteStructureAndData( string cubeName, DataSet changes, string mmsURL, CredentialCache mmsCredCache )
		{
			this.WriteStructureAndData(this._connectionString, cubeName, changes, mmsURL, mmsCredCache);
		}

		public DataTable GetMembers( string cube, DataTable memberSet )
		{
			return this.GetMembers(this._connectionString, cube, memberSet);
		}

		public DataSet GetDWDataset( string query, bool usesView )
		{
			return this.GetDWDataset(this._connectionString, query, usesView);
		}
		#endregion
		#region public IDatabaseUtils methods
		/// <summary>
		/// Returns the outer XML of the root element of the XMLA response, the whole cell set as
		/// one string. Both arguments must be non-empty, or ArgumentNullException is thrown before
		/// anything is traced or opened.
		/// </summary>
		public virtual string GetData( string connectionString, string mdxQuery )
		{

			// This returns the result of the XMLA query in XML format
			string					xmlCellSetString;
			XmlReader				xmlReader = null;
			string					traceText = null;
			AdomdConnection			MyConnection = null;
			
			if ( connectionString == null || connectionString == string.Empty )
				throw new System.ArgumentNullException( "connectionString", "Connection string must not be empty." );

			if ( mdxQuery == null || mdxQuery == string.Empty)
				throw new System.ArgumentNullException( "mdxQuery", "MdxQuery must not be empty." );
        
			try
			{
				// The trace text goes through HidePassword so password values stay out of the log,
				// while the MDX text is logged as given.
				traceText = String.Format( 
					"Attempting to execute MDX as user={0} with connection string={1} MDXQuery={2}", 
					WindowsIdentity.GetCurrent().Name, HidePassword( connectionString ), mdxQuery );

				TraceFormat.Verbose( traceText, "XMLAConnect" );
			
				// Create and Open a Connection object to a local server.
				MyConnection = new AdomdConnection( connectionString );

				// Create and Execute a Command object using MDX Query.
				AdomdCommand MyCommand = new AdomdCommand( mdxQuery, MyConnection );
					
				MyConnection.Open();
				// MoveToContent skips the XML declaration and leading whitespace, so ReadOuterXml
				// starts at the root element of the response.
				xmlReader = MyCommand.ExecuteXmlReader();
				
				xmlReader.MoveToContent(); 
				xmlCellSetString = xmlReader.ReadOuterXml();					
				xmlReader.Close();
				
				return( xmlCellSetString );
			} 
			catch ( AdomdErrorResponseException adomdExcep )
			{
				// Server errors are traced one by one with their codes, and then the same
				// exception object is thrown again to the caller.
				TraceFormat.Error( "AdomdErrorResponse (" + adomdExcep.Errors.Count + "): " + adomdExcep.Message );

				foreach ( AdomdError adomdError in adomdExcep.Errors )
				{
					TraceFormat.Error( "   AdomdError: " + adomdError.ErrorCode + " - " + adomdError.Message );
				}

				TraceFormat.Exception( "", adomdExcep );

				throw adomdExcep;
			}
			catch(Exception x)
			{	
				// When the reader itself failed mid-stream, its current Value is put into a new
				// InvalidOperationException as the MDX error text, wrapping the original
				// exception; any other failure is rethrown as it is.
				if(xmlReader != null && xmlReader.ReadState == ReadState.Error)
				{
					string errString = string.Format("MDX error details = {0}\n",
						xmlReader.Value.ToString());

					InvalidOperationException err = new InvalidOperationException( errString, x );
					TraceFormat.Exception(errString+traceText, err);
					throw err;
				}
				else throw x;
			}
			finally
			{
				// Runs on every exit path: the reader is closed before the connection, and the
				// connection is closed and then disposed.
				if (xmlReader != null)
					if (xmlReader.ReadState != ReadState.Closed)
						xmlReader.Close();

				if ( MyConnection != null )
					if ( MyConnection.State != ConnectionState.Closed )
						MyConnection.Close();

				if ( MyConnection != null )
					MyConnection.Dispose();
			}
		}

		/// <summary>
		/// Reports reachability only: any exception while opening, whatever its cause, becomes
		/// false, and the connection is closed and disposed before returning. An empty string still
		/// throws rather than returning false.
		/// </summary>
		public bool TestConnection( string connectionString )
		{
			if ( connectionString == null || connectionString == string.Empty )
				throw new System.ArgumentNullException( "connectionString", "Connection string must not be empty." );

			AdomdConnection MyConnection = null;

			try
			{
				// Create and Open a Connection object to a local server.
				MyConnection = new AdomdConnection( connectionString );
				MyConnection.Open();
			}
			catch
			{
				return false;
			}
			finally
			{
				if ( MyConnection != null )
					if ( MyConnection.State != ConnectionState.Closed )
						MyConnection.Close();

				if ( MyConnection != null )
					MyConnection.Dispose();
			}

			return true;
		}

		/// <summary>
		/// The result holds one entry per cell of the query grid, row-major: the cell at row r and
		/// column c is formulas[r * columnTupleCount + c]. Entries stay null where no formula
		/// applies.
		/// </summary>
		public string[] GetFormulas( 
			string connectionString, string mdxQuery, int rowOffset, int colOffset, 
			CredentialCache mmsCredCache, string mmsURL )
		{
			// The query runs once through GetData and the XML is reloaded into a CellSet, so axes
			// and member properties can be walked offline while a second connection reads schema
			// rowsets.
			string xmlResult = this.GetData(connectionString, mdxQuery);

			XmlReader reader = XmlReader.Create( new StringReader(xmlResult) );
			CellSet cellset = CellSet.LoadXml(reader);
			reader.Close();

			// The query must put sets on both columns and rows; the array size is their product,
			// so 3 row tuples by 4 column tuples give 12 entries.
			int columnTupleCount = cellset.Axes[ (int) AxisPosition.Columns ].Set.Tuples.Count;
			int rowTupleCount = cellset.Axes[ (int) AxisPosition.Rows ].Set.Tuples.Count;
			
			string[] formulas = new string[ rowTupleCount * columnTupleCount ];

			AdomdConnection conn = null;
			try
			{
				// do the member value formulas
				conn = new AdomdConnection(connectionString);
				conn.Open();

				string cubename = cellset.OlapInfo.CubeInfo.Cubes[ 0 ].CubeName;
				// Hierarchy rowset of the queried cube, sorted by unique name so that Find can
				// look up each axis hierarchy's DIMENSION_TYPE.
				DataSet dsHierInfo = conn.GetSchemaDataSet(AdomdSchemaGuid.Hierarchies, new object[] { conn.Database, null, cubename, null, null, null } );
				DataView dvHierInfo = dsHierInfo.Tables[ 0 ].DefaultView;
				dvHierInfo.Sort = "HIERARCHY_UNIQUE_NAME";

				// Measures count as being on columns unless a row hierarchy is the measures
				// dimension; the other axis then becomes the opposite one.
				AxisPosition axisWithMeasures = AxisPosition.Columns;
				AxisPosition axisOpposite = AxisPosition.Rows;
				for (int i=0; i<cellset.Axes[(int) AxisPosition.Rows].Set.Hierarchies.Count; i++)
				{
					int idx = dvHierInfo.Find(cellset.Axes[(int) AxisPosition.Rows].Set.Hierarchies[i].UniqueName);
					if (idx>=0 && Ixritra.PM.Convert.ToInt32(dvHierInfo[idx]["DIMENSION_TYPE"]) == 6) // DBDIMTYPE_MEASURE
					{
						axisWithMeasures = AxisPosition.Rows;
						axisOpposite = AxisPosition.Columns;
						break;
					}
				}

				string serverName = this.GetServerNameFromConnectionString(conn.ConnectionString);
				// Throws ApplicationException when no ModelManagerService URL is given, so no
				// formulas are built without one.
				this.PrepareForMemberFormulas(mmsCredCache, mmsURL, connectionString, cubename);

				// The measures axis is processed first and the opposite axis second, both writing
				// into the same array; where both passes produce a formula for a cell, the second
				// one is kept.
				Hashtable mapMemberstoTuplesBlank = this.ProcessAxis(cellset, axisWithMeasures);
				this.GenerateDatabaseFormulas(
                    cellset, 
					axisWithMeasures, 
					ref formulas, 
					conn, 
					mapMemberstoTuplesBlank, 
					rowOffset, 
					colOffset, 
					dvHierInfo, 
					serverName);

				Hashtable mapMemberstoTuples = this.ProcessAxis(cellset, axisOpposite);
				this.GenerateDatabaseFormulas(
                    cellset, 
					axisOpposite, 
					ref formulas, 
					conn, 
					mapMemberstoTuples, 
					rowOffset, 
					colOffset, 
					dvHierInfo, 
					serverName);
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( conn != null )
				{
					if (conn.State != ConnectionState.Closed)
						conn.Close();

					conn.Dispose();
				}
			}

			return ( formulas );
		}

		/// <summary>
		/// Uppercases the string, finds DATASOURCE, and returns the text after the next '=' up to
		/// the following ';' or the end. Example: "Provider=MSOLAP;DataSource=srv1;Catalog=Plan"
		/// gives "SRV1", so the server name always comes back uppercase.
		/// </summary>
		protected virtual string GetServerNameFromConnectionString( string adomdConnectString )
		{
			adomdConnectString = adomdConnectString.ToUpper();

			int startIdx;
			int endIdx;

			startIdx = adomdConnectString.IndexOf( "DATASOURCE" );
			startIdx = adomdConnectString.IndexOf( "=", startIdx ) + 1;

			endIdx = adomdConnectString.IndexOf( ";", startIdx );
			if ( endIdx == -1 )
				endIdx = adomdConnectString.Length;

			string serverName = adomdConnectString.Substring( startIdx, endIdx - startIdx );

			return serverName;
		}

		/// <summary>
		/// Points the shared service proxy at mmsURL with preauthentication and the given
		/// credential cache; the connection string and cube are not used here.
		/// </summary>
		protected virtual void PrepareForMemberFormulas( 
			CredentialCache mmsCredCache, string mmsURL, 
			string connectionString, string cube )
		{
			if ( mmsURL != null && mmsURL != String.Empty )
			{
				this._modelManagerService = new ModelManagerService.ModelManagerService();
				this._modelManagerService.Url = mmsURL;
				this._modelManagerService.PreAuthenticate = true;
				this._modelManagerService.Credentials = mmsCredCache;
			}
			else
				throw new System.ApplicationException( "Can not get Member Formulas. ModelManagerService has not been installed." );
		}

		/// <summary>
		/// The schema name goes through ConvertSchemaToGuid, so only dimensions, hierarchies,
		/// members and memberproperties are accepted; restrictions are passed to GetSchemaDataSet
		/// as given.
		/// </summary>
		public virtual DataSet GetMetaData( string connectionString, string schema, Object[] restrictions )
		{
			AdomdConnection activeConnectionFull = null;
			try
			{
				// Create and Open a Connection object to a local server.
				activeConnectionFull = new AdomdConnection( connectionString );

				activeConnectionFull.Open();

				DataSet returnSet = (DataSet) activeConnectionFull.GetSchemaDataSet( this.ConvertSchemaToGuid(schema), restrictions );

				return returnSet;
			}
			finally
			{
				if ( activeConnectionFull != null )
				{
					if (activeConnectionFull.State != ConnectionState.Closed)
						activeConnectionFull.Close();

					activeConnectionFull.Dispose();
				}
			}
		}

		/// <summary>
		/// Runs the query on the data source and returns its rows. usesView only concerns the
		/// views of the EQL server; an XMLA source runs the query as given.
		/// </summary>
		public DataSet GetDWDataset( string connectionString, string query, bool usesView )
		{
			AdomdConnection connection = null;
			try
			{
				connection = new AdomdConnection( connectionString );
				connection.Open();

				DataSet returnSet = new DataSet();
				// The adapter runs the query text as given and fills the data set with its result.
				AdomdDataAdapter adapter = new AdomdDataAdapter( query, connection );
				adapter.Fill( returnSet );

				return returnSet;
			}
			finally
			{
				if ( connection != null )
				{
					if (connection.State != ConnectionState.Closed)
						connection.Close();

					connection.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns one row per distinct member of the set in hierarchized order. PARENT_UNIQUE_NAME
		/// points to the nearest ancestor that is also in the set, or is DBNull for a root, so the
		/// table forms a tree of the selection alone. GRAYED and NOT_SELECTABLE are always false.
		/// </summary>
		public DataTable GetMembers( string connectionString, string cube, DataTable memberSet )
		{
			AdomdConnection MyConnection = null;
			try
			{
				DataView dvMemberSet = new DataView( memberSet );
				string memberSetMDX = MemselHelper.GenerateMDXFromMemberSet( dvMemberSet, null );
			
				// Hierarchize places each member after its ancestors, only the two properties read
				// below are requested, and the empty row axis reduces the cell set to its member
				// list.
				string mdxString = "SELECT Hierarchize(" + memberSetMDX + ") DIMENSION PROPERTIES CHILDREN_CARDINALITY, PARENT_UNIQUE_NAME";
				mdxString += " ON COLUMNS, {} ON ROWS FROM " + EscapeCubeName(cube);

				// Create and Open a Connection object to a local server.
				MyConnection = new AdomdConnection( connectionString );
				AdomdCommand xmlaComm = new AdomdCommand(mdxString, MyConnection);
					
				MyConnection.Open();

				CellSet cellSet = xmlaComm.ExecuteCellSet();

				
				// Parents are only resolved within one hierarchy, so a set spanning several
				// hierarchies, or a result with no column axis, is rejected.
				if (cellSet.Axes.Count < 1 || cellSet.Axes[0].Set.Hierarchies.Count != 1)
				{
					throw new System.InvalidOperationException( "The set passed to GetMembers did not result in members from a single hierarchy. Set=" + memberSet);
				}
                    
				int numElements = cellSet.Axes[0].Set.Tuples.Count;
				DataTable dtMemberSet = new DataTable();
				dtMemberSet.Columns.Add("MEMBER_UNIQUE_NAME", System.Type.GetType("System.String"));
				dtMemberSet.Columns.Add("MEMBER_CAPTION", System.Type.GetType("System.String"));
				dtMemberSet.Columns.Add("PARENT_UNIQUE_NAME", System.Type.GetType("System.String"));
				dtMemberSet.Columns.Add("CHILDREN_CARDINALITY", System.Type.GetType("System.Int32"));
				dtMemberSet.Columns.Add("GRAYED", System.Type.GetType("System.Boolean"));
				dtMemberSet.Columns.Add("NOT_SELECTABLE", System.Type.GetType("System.Boolean"));

				// Every member of the set is a key with a null value. Ancestors outside the set
				// are added later with the resolved parent as their value, so a non-null value
				// means a skipped ancestor whose stored parent is used instead.
				Hashtable memberSetMembers = new Hashtable();
				for (int i = 0; i < numElements; i++)
				{
					memberSetMembers[cellSet.Axes[0].Set.Tuples[i].Members[0].UniqueName] = null;
				}
			
			
				// Yes, this code checks every single tuple to add the member to the table
				// No, we don't currently see another way to take the result of this MDX
				// query and eliminate the duplicated across the axis (which occurs for
				// hierarchies which include the same member more than once), so instead
				// this last minute hash check is used...
				string uniquename = string.Empty;
				string parentuniquename = string.Empty;
				string caption = string.Empty;
				int children_cardinality = 0;
				Hashtable processed = new Hashtable();
				// A member that appears more than once on the axis keeps only the row of its first
				// appearance.
				for ( int i = 0; i < numElements; i++ )
				{
					Member member = cellSet.Axes[0].Set.Tuples[i].Members[0];

					uniquename = member.UniqueName;
				
					if (processed.Contains(uniquename))
						continue; //next loop

					MemberProperty parentProp = member.MemberProperties["PARENT_UNIQUE_NAME"];
					if (parentProp != null)
					{
						if (member.MemberProperties["PARENT_UNIQUE_NAME"].Value == null)
							parentuniquename = string.Empty; // This is equivalent to setting parentuniquename=DBNull.Value below...
						else
							parentuniquename = member.MemberProperties["PARENT_UNIQUE_NAME"].Value.ToString();
					}
					else
					{
						parentuniquename = string.Empty;
					}

					// Worked example: with A and C selected and C's parent B not selected, C walks
					// up past B to A, gets A as its parent, and B is stored as B -> A; a later
					// child of B then finds B in the table with value A and takes A directly.
					if ( parentuniquename != String.Empty )
					{
						if ( memberSetMembers.Contains( parentuniquename ) )
						{
							if (memberSetMembers[parentuniquename]!=null) // Need a non-null value for proper tree hierarchy
								parentuniquename = memberSetMembers[parentuniquename].ToString();
						} 
						else if (i==0)
						{
							// The first member of the set has no selected parent, so it becomes a root
							parentuniquename = string.Empty; // This is equivalent to setting parentuniquename=DBNull.Value below...
						}
						else
						{
							// The parent was not selected, so walk upwards to the nearest selected
							// ancestor and cache the result for the skipped ancestors...
							ArrayList nonSelectedParents = new ArrayList();
							Member parent = member.Parent;
							while (parent != null && !memberSetMembers.Contains( parent.UniqueName ))
							{
								nonSelectedParents.Add(parent.UniqueName);
								parent = parent.Parent;
							}
							// Reaching the top without meeting a selected ancestor makes the
							// member a root.
							if (parent==null)
							{
								parentuniquename = String.Empty;
							}
							else if (memberSetMembers[parent.UniqueName]==null)
							{
								parentuniquename = parent.UniqueName;
							}
							else
							{
								parentuniquename = memberSetMembers[parent.UniqueName].ToString();
							}

							foreach (string nonSelectedParentResultName in nonSelectedParents)
							{
								// Add throws on an existing key; the walk only records ancestors
								// that were not in the table when it passed them.
								memberSetMembers.Add(nonSelectedParentResultName, parentuniquename);
							}
						}
					}

					caption = member.Caption;
					// CHILDREN_CARDINALITY is read without a null check; the query above requests
					// it for every member.
					children_cardinality = Ixritra.PM.Convert.ToInt32( member.MemberProperties["CHILDREN_CARDINALITY"].Value );

					//Generate the row
					object parentUniqueNameDBNull = DBNull.Value;
					// An empty parent name is stored as DBNull, so roots carry no parent value.
					if (parentuniquename != string.Empty)
						parentUniqueNameDBNull = parentuniquename;
					
					dtMemberSet.Rows.Add(new object[] { uniquename, caption, parentUniqueNameDBNull, children_cardinality, false, false });
				
					processed[uniquename] = null;
				
				}
				processed.Clear();
				
				return dtMemberSet;
			} 
			finally
			{
				if ( MyConnection != null )
				{
					if (MyConnection.State != ConnectionState.Closed)
						MyConnection.Close();

					MyConnection.Dispose();
				}
			}
		}

		/// <summary>
		/// Structure changes run on one connection inside a transaction, NewMembers first, because
		/// MovedMembers and Data may name members created in the same call and are translated
		/// through newMembers. Data is saved only after the commit, through a separate spread with
		/// its own connection string.
		/// </summary>
		public virtual void WriteStructureAndData( 
			string connectionString, string cubeName, DataSet changes, string mmsURL, 
			CredentialCache mmsCredCache )
		{
			AdomdConnection destinationConn = null;
			AdomdCommand destinationComm = null;
			AdomdTransaction destinationTransaction = null;

			try
			{
				Hashtable newMembers = new Hashtable();

				destinationConn = new AdomdConnection(connectionString);
				destinationConn.Open();
				destinationComm = new AdomdCommand();
				destinationComm.Connection = destinationConn;
				destinationTransaction = destinationConn.BeginTransaction();

				// Create new members
				DataTable newMembersTable = changes.Tables["NewMembers"];
				if (newMembersTable != null && newMembersTable.Rows.Count != 0)
					this.AddNewMembers(destinationComm, cubeName ,newMembersTable, ref newMembers, mmsURL, mmsCredCache);

				// Move members
				DataTable movedMembersTable = changes.Tables["MovedMembers"];
				if (movedMembersTable != null && movedMembersTable.Rows.Count != 0)
					this.MoveMembers(destinationComm,cubeName, movedMembersTable, newMembers);

				// Commit
				destinationTransaction.Commit();

				// Save changed data...
				destinationTransaction = null;
				// The transaction reference was cleared after the commit, so a failure while
				// saving data does not try to roll back members already committed.
				DataTable changedDataTable = changes.Tables["Data"];
				if (changedDataTable != null)
					this.SaveData(connectionString, cubeName, changedDataTable, newMembers);
			}
			catch (Exception x)
			{
				TraceFormat.Exception("An exception occurred in WriteStructureAndData: ",x);
				// Rollback runs only while the transaction is still uncommitted; the exception is
				// rethrown after tracing either way.
				if (destinationTransaction != null)
					destinationTransaction.Rollback();
				throw;
			}
			finally
			{
				if (destinationComm != null)
					destinationComm.Dispose();

				if ( destinationConn != null )
				{
					if (destinationConn.State != ConnectionState.Closed)
						destinationConn.Close();

					destinationConn.Dispose();
				}
			}
		}
		#endregion
		#region public methods

		/// <summary>
		/// Removes the DimCaptions setting from the connection string and turns off descriptions
		/// when its value starts with NAME. Example: "DataSource=s;DimCaptions=Name;Catalog=c"
		/// becomes "DataSource=s;;Catalog=c" and _useDescriptions becomes false; a string without
		/// DimCaptions comes back unchanged.
		/// </summary>
		public string ProcessConnectionString( string connectionString )
		{
			string upperCaseConnectionString = connectionString.ToUpper();

			int dimCaptionsIndex = upperCaseConnectionString.IndexOf( "DIMCAPTIONS" );

			if ( dimCaptionsIndex < 0 )
				return ( connectionString );

			int i = upperCaseConnectionString.IndexOf( "=", dimCaptionsIndex ) + 1;

			int j = upperCaseConnectionString.IndexOf( ";", i );

			if ( j == -1 )
				j = upperCaseConnectionString.Length;

			// "DimCaptions=Name" switches off the use of member descriptions
			if ( upperCaseConnectionString.Substring( i, j - i ).StartsWith( "NAME" ) )
				_useDescriptions = false;

			// Positions found in the uppercased copy are applied to the original string; the
			// removal covers the key and its value but not the following ';'.
			connectionString = connectionString.Remove( dimCaptionsIndex, j-dimCaptionsIndex );

			return ( connectionString );
		}
		#endregion
		#region private methods

		/// <summary>
		/// Generates the cell formulas of the CubeView for the tuples on the given axis
		/// from the member calculations and the member hierarchy.
		/// </summary>
		private void GenerateDatabaseFormulas( 
			CellSet cellset, AxisPosition axis, ref string[] formulas, 
			AdomdConnection conn, Hashtable mapMembersToTuple, 
			int rowOffset, int colOffset, DataView hierInfo, 
			string serverName )
		{
			// Number of tuples on the current axis. Once a formula has been generated for a tuple,
			// hasUpdatedFormula stops the remaining hierarchies of that tuple from being examined.
			int axisCount = cellset.Axes[ (int) axis ].Set.Tuples.Count;

			// Number of hierarchies on the current axis
			int axisHierarchyCount = cellset.Axes[ (int) axis ].Set.Hierarchies.Count;

			// Cache of member rowsets keyed by hierarchy unique name, each with a MemberFormula
			// column added, so schema and service calls happen once per hierarchy in each pass.
			Hashtable memberFormulas = new Hashtable();			

			// Number of tuples on the column axis, which is the row length of the formula array
			int oppAxisCount = cellset.Axes[ (int) AxisPosition.Columns ].Set.Tuples.Count;

			string cubename = cellset.OlapInfo.CubeInfo.Cubes[ 0 ].CubeName;
			
			// axis1 is the axis opposite the one whose tuples carry the formulas; each formula is
			// repeated for every tuple on it.
			AxisPosition axis1 = AxisPosition.Columns;

			if ( axis == AxisPosition.Columns )
				axis1 = AxisPosition.Rows;
			
			// Number of hierarchies on the opposite axis...
			int axis1HierarchyCount = cellset.Axes[ (int) axis1 ].Set.Hierarchies.Count;

			// Position of the measures hierarchy on the opposite axis, or -1; its members supply
			// the AccountType that selects last-operand rollups.
			int measureSingleHierIndex = -1;
			for ( int i = 0; i < axis1HierarchyCount; i++ )
			{
				int idx = hierInfo.Find( cellset.Axes[ (int) axis1 ].Set.Hierarchies[ i ].UniqueName );

				if ( idx >= 0 && Ixritra.PM.Convert.ToInt32( hierInfo[ idx ][ "DIMENSION_TYPE" ] ) == 6 )
				{
					measureSingleHierIndex = i;
					break;
				}
			}

			// Only the first hierarchy of a tuple that yields a formula is used; once
			// hasUpdatedFormula is set, later hierarchies are not examined.
			for ( int i = 0 ; i < axisCount; i++ )
			{
				bool hasUpdatedFormula = false;
				
				for ( int hier = 0 ; hier < axisHierarchyCount && !hasUpdatedFormula; hier++ )
				{
					bool isUniqueVariable = false;

					//if the dimension is variable
					int idx = hierInfo.Find(cellset.Axes[(int) axis].Set.Hierarchies[hier].UniqueName);

					// isUniqueVariable marks hierarchies whose DIMENSION_TYPE is 1; only these get
					// the account-type handling below.
					if(idx >= 0 && Ixritra.PM.Convert.ToInt32(hierInfo[idx]["DIMENSION_TYPE"]) == 1)
						isUniqueVariable = true;		

					DataView dvMembers = null;
					if(memberFormulas.Contains(cellset.Axes[(int) axis].Set.Hierarchies[hier].UniqueName))
						dvMembers = (DataView)memberFormulas[cellset.Axes[(int) axis].Set.Hierarchies[hier].UniqueName];
					else
					{
						// Retrieve the members for this hierarchy
						DataSet dsMembers = conn.GetSchemaDataSet(AdomdSchemaGuid.Members, new object[] { conn.Database, null, cubename, null, cellset.Axes[(int) axis].Set.Hierarchies[hier].UniqueName, null, null, null, null, null, null });
						dvMembers = dsMembers.Tables[ 0 ].DefaultView;
						memberFormulas.Add(cellset.Axes[(int) axis].Set.Hierarchies[hier].UniqueName, dvMembers);

						// GetMemberFormulas fills the new column; members without a calculation
						// keep DBNull there, which ToString turns into an empty string.
						dvMembers.Table.Columns.Add(new DataColumn("MemberFormula", typeof(string)));

						string hierarchyName = hierInfo[idx]["DIMENSION_UNIQUE_NAME"].ToString();
						GetMemberFormulas(conn, serverName, cubename, dvMembers, hierarchyName);
					}

					// Sort by MEMBER_UNIQUE_NAME so that the Find works properly...
					dvMembers.Sort = "MEMBER_UNIQUE_NAME";

					// The view is sorted again on every use because the child lookup below leaves
					// it sorted by PARENT_UNIQUE_NAME and GetMemberFormulas leaves it sorted by
					// MEMBER_KEY.
					int memberRow = dvMembers.Find(cellset.Axes[(int) axis].Set.Tuples[i].Members[hier].UniqueName);
                    string memberFormula = string.Empty;
					if(memberRow != -1)
						memberFormula = dvMembers[memberRow]["MemberFormula"].ToString();
		
					//create the member value formula...
					Expression exp = new Expression();
					string[] ops = null;
					// A calculated member's formula is converted to Excel syntax with member
					// references substituted, and the referenced members become the operands; a
					// formula that cannot be parsed is logged and treated as absent.
					if(memberFormula != string.Empty)
					{
						//this comes from MMS..
						string[] expOps = null;						
						bool outputFlag;
						try 
						{
							exp.LoadExpression(memberFormula 
								, _formulaSyntaxType);
						
							memberFormula = exp.OutputExpression(Expression.SyntaxTypes.Excel, false, out outputFlag, Expression.SubstitutionModes.MemberReferences, ref expOps);
						}
						catch(Exception x)
						{
							TraceFormat.Warning("Could not parse formula: " + memberFormula + ". Error=" + x.Message );
							memberFormula = string.Empty;
						}
						
						// The operands are returned as unique names, which also appear in the data source.
						if(expOps != null && expOps.Length>0)
							ops = ConvertFormulaOperandsToUniquenames( 
								expOps, dvMembers, cellset.Axes[(int)axis].Set.Hierarchies[hier].UniqueName );
					}
					else
					{					
						// For non-calc members, the operands are the children of the member.
						dvMembers.Sort = "PARENT_UNIQUE_NAME";
						// A plain member rolls up its children: every row whose PARENT_UNIQUE_NAME
						// is this member becomes an operand, so a leaf has no operands and gets no
						// formula.
						DataRowView[] operandRowViews = dvMembers.FindRows(cellset.Axes[(int)axis].Set.Tuples[i].Members[hier].UniqueName);
					
						if(operandRowViews != null && operandRowViews.Length > 0)
						{
							ops = new string[operandRowViews.Length];
							for(int childRow = 0 ; childRow < operandRowViews.Length ; childRow++)
								ops[childRow] = operandRowViews[childRow]["MEMBER_UNIQUE_NAME"].ToString();
						}
					}					

					bool hasOperandCells = false;
					int[] indexes = null;
					string[] operators = null;

					// Locate the tuple of every operand along the current axis
					if ( ops != null )
					{
						hasOperandCells = true;

						// Each operand's tuple is the current tuple with only this hierarchy's
						// member swapped. With members X, P, Y and operand C, the key is the names
						// of X, C and Y joined together, matching the keys built by ProcessAxis.
						StringBuilder keyOps1 = new StringBuilder();
						StringBuilder keyOps2 = new StringBuilder();

						for(int kHier = 0; kHier < hier ; kHier++)
							keyOps1.Append(cellset.Axes[(int) axis].Set.Tuples[i].Members[kHier].UniqueName);
						
						for(int kHier = hier + 1; kHier < axisHierarchyCount ; kHier++)
							keyOps2.Append(cellset.Axes[(int) axis].Set.Tuples[i].Members[kHier].UniqueName);

						string keyOps1String = keyOps1.ToString();
						string keyOps2String = keyOps2.ToString();

						indexes = new int[ops.Length];
						operators = new string[ops.Length];
						for(int op = 0; op < ops.Length; op++)
						{
							string tupleHashKey = keyOps1String + ops[op] + keyOps2String;

							if(mapMembersToTuple.Contains(tupleHashKey))
							{
								indexes[op] = (int) mapMembersToTuple[tupleHashKey];
								operators[op] = "+";

								if(memberFormula == string.Empty)
								{
									// The unary operator is read from the operand member as it
									// appears in the result, and it replaces "+" only when it is
									// not empty.
									string unaryOperator = GetUnaryOperator( cellset.Axes[(int) axis].Set.Tuples[indexes[op]].Members[hier].MemberProperties );
									if ( !string.IsNullOrEmpty( unaryOperator ) )
									{
										operators[op] = unaryOperator;
									}
								}
							}
							else
							{
								// One operand missing from the axis cancels the formula, so
								// formulas are produced only when every operand is on the grid.
								hasOperandCells = false;
								break;
							}
						}
					}

					// Operands that are all excluded by their unary operator give no formula
					if ( hasOperandCells )
					{
						// A rollup whose operators are all "~" would reference no cells, so it
						// produces no formula.
						bool hasUnaryExclude = true;
						for ( int opsVerificationIndex = 0; opsVerificationIndex < operators.Length; opsVerificationIndex++ )
						{
							if ( operators[opsVerificationIndex] != "~" )
							{
								hasUnaryExclude = false;
								break;
							}
						}

						if ( hasUnaryExclude )
						{
							hasOperandCells = false;
						}
					}

					// A calculated member without operands is written as its converted formula
					// alone; in every other case all operands must have been found.
					if ( hasOperandCells || ( memberFormula != string.Empty && ops == null ) )
					{
						string resultFormula = string.Empty;
						int axis1Count = cellset.Axes[ (int) axis1 ].Set.Tuples.Count;
						string accountType = string.Empty;
						bool memberUnaryGenerated = false;

						// For each tuple on the opposite axis...
						for ( int tuple = 0 ; tuple < axis1Count; tuple++ )
						{
							// Each opposite tuple starts a fresh formula. Cell names take the
							// formula axis index as the column when axis is Columns and as the row
							// otherwise, both shifted by the offsets.
							resultFormula =  "=";

							if ( memberFormula == string.Empty )
							{
								memberUnaryGenerated = false;

								if ( isUniqueVariable && measureSingleHierIndex != -1 )
								{ 
									accountType = GetAccountType( cellset.Axes[(int) axis1].Set.Tuples[tuple].Members[measureSingleHierIndex].MemberProperties );

									if ( !string.IsNullOrEmpty( accountType ) )
									{
										// These account types take the value of the last operand only
										if ( accountType == "ba" || accountType == "bl" || accountType == "bs" || accountType == "be" )
										{
											// For these account types the rollup is the last
											// operand's cell alone, such as "=F2" instead of
											// "=D2+E2+F2".
											memberUnaryGenerated = true;

											if ( axis == AxisPosition.Columns )
											{ 
												resultFormula += GetCellName(tuple + rowOffset, indexes[ indexes.Length - 1 ] + colOffset); 
											}
											else
											{ 
												resultFormula += GetCellName(indexes[ indexes.Length - 1 ] + rowOffset, tuple + colOffset); 
											}
										}
									}
								}
									
								// Worked example: operands at column tuples 3 and 4 with operators
								// "+" and "-", row tuple 0, rowOffset 1 and colOffset 2 call
								// GetCellName(1,5) and GetCellName(1,6) and give "=F2-G2". A
								// leading "+" is dropped but a leading "-" is kept, as in
								// "=-F2+G2", and "~" operands are skipped.
								if ( !memberUnaryGenerated )
								{
									//for each ops build the member value formula in Excel's style
									for(int op = 0 ; op < indexes.Length ; op++)
									{
										if(operators[op] != "~")
										{
											if ( op > 0 || operators[op] != "+" )
											{ 
												resultFormula += operators[op]; 
											}

											if ( axis == AxisPosition.Columns )
											{ 
												resultFormula += GetCellName(tuple + rowOffset, indexes[op] + colOffset); 
											}
											else
											{ 
												resultFormula += GetCellName(indexes[op] + rowOffset, tuple + colOffset); 
											}
										}
									}
								}
							}
							else if ( ops == null )
							{
								resultFormula = memberFormula;
							}
							else
							{
								// replace the operand placeholders with the cell references...
								string[] replaceCells = new string[indexes.Length];
								for(int c = 0 ; c < replaceCells.Length ; c++)
								{
									if(axis == AxisPosition.Columns)
										replaceCells[c] = GetCellName(tuple + rowOffset, indexes[c] + colOffset);
									else
										replaceCells[c] = GetCellName(indexes[c] + rowOffset, tuple + colOffset);
								}

								// memberFormula acts as a composite format string here, so {0},
								// {1} and so on are replaced by the operands' cell names in
								// operand order.
								resultFormula = string.Format( memberFormula, replaceCells );
							}
								
							// Both branches index the row-major array with the column-tuple count
							// as stride: for the column axis i is the column and tuple the row,
							// and for the row axis the other way round.
							if ( axis == AxisPosition.Columns )
							{ 
								formulas[tuple * oppAxisCount + i] = resultFormula; 
							}
							else
							{ 
								formulas[i * oppAxisCount + tuple] = resultFormula; 
							}

							// Set inside the loop over opposite tuples, so it only becomes true
							// when the opposite axis has at least one tuple.
							hasUpdatedFormula = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the AccountType property of a member, or null when it has none
		/// </summary>
		protected virtual string GetAccountType(MemberPropertyCollection memberPropertyCollection)
		{
			// Find returns null when the property is absent from the result; a property without a
			// value also gives null.
			MemberProperty memberProperty = memberPropertyCollection.Find("AccountType");

			if ( memberProperty != null && memberProperty.Value != null )
				return memberProperty.Value.ToString();

			return ( null );
		}

		/// <summary>
		/// Returns the unary operator of a member, or null when it has none
		/// </summary>
		protected virtual string GetUnaryOperator(MemberPropertyCollection memberPropertyCollection)
		{
			// Whitespace is trimmed so that the exact comparisons with "~" and the replacement of
			// "+" in GenerateDatabaseFormulas see the bare operator.
			MemberProperty memberProperty = memberPropertyCollection.Find("UNARY_OPERATOR");

			if ( memberProperty != null && memberProperty.Value != null )
				return memberProperty.Value.ToString().Trim();

			return ( null );
		}

		protected virtual string[] ConvertFormulaOperandsToUniquenames( string[] ops, DataView dvMems, string dimensionUniquename )
		{
			//This method must map 'undecorated' operand names from the xml markup, ie. argument names for the free
			//formula expression, to the unique name strings of the corresponding members.  However, in the xmla data source
			//the operands are already decorated, and so no processing is required.
			return ( ops );
		}

		/// <summary>
		/// Looks up the dimension's plain name, then matches each nonempty CALC row from the
		/// service to members by MEM_ID against MEMBER_KEY, writing the untrimmed CALC into
		/// MemberFormula. A service failure is only logged, which leaves formulas empty, so those
		/// members fall back to child rollups.
		/// </summary>
		protected virtual void GetMemberFormulas(
			AdomdConnection conn, string serverName, string cubeName, 
			DataView dvMems, string dimUniquename )
		{		
			DataSet dsDims = conn.GetSchemaDataSet(AdomdSchemaGuid.Dimensions, new object[] { conn.Database, null, cubeName, null, dimUniquename });
			DataView dvDims = dsDims.Tables[0].DefaultView;
			dvDims.Sort = "DIMENSION_UNIQUE_NAME";
			int rDim = dvDims.Find(dimUniquename);
			string dimName = dvDims[rDim]["DIMENSION_NAME"].ToString();

			try
			{
				dvMems.Sort = "MEMBER_KEY";

				DataSet dsFormulas = _modelManagerService.GetClientDimensionCalcColumn(serverName, cubeName, dimName, "");

				DataTable dtFormulas = dsFormulas.Tables[0];

				foreach (DataRow drow in dtFormulas.Rows)
				{
					string calc = drow["CALC"].ToString().Trim();
					if (calc != "")
					{
						// FindRows relies on the MEMBER_KEY sort set above; several members
						// sharing a key all receive the same formula.
						DataRowView[] memberRow = dvMems.FindRows(drow["MEM_ID"]);
						
						if(memberRow != null)
							foreach(DataRowView dr in memberRow)
								dr["MemberFormula"] = drow["CALC"];
					}
				}
			}
			catch(Exception x)
			{
				TraceFormat.Warning(string.Format("Can not get formula for {0}:{1}", dimName, x.Message.ToString()));
			}
		}

		/// <summary>
		/// Converts a zero-based row and column to an A1 reference with at most two letters.
		/// Examples: (0,0) gives "A1", (1,5) gives "F2", and (4,27) gives "AB5" because 27 % 26 = 1
		/// gives 'B' and 27 / 26 = 1 gives 'A'. Columns above 256 throw.
		/// </summary>
		private string GetCellName( int row, int col )
		{
			if ( col > 256 )
				throw new System.ArgumentOutOfRangeException("col", col, "Column must be less than or equal to 256.");

			char c = (char)( col % 26 + 65 );
			string colStr = c.ToString();

			if ( col >= 26 )
			{
				c = (char)( col / 26 + 64 );
				colStr = c.ToString() + colStr;
			}

			// The pre-increment turns the zero-based row into Excel's one-based row number.
			return ( colStr + (++row) );
		}

		/// <summary>
		/// This is a utility used by GetFormulas to return a Hash that maps
		/// Tuple Definition rows to a Tuple Member
		/// </summary>
		private Hashtable ProcessAxis( CellSet cellset, AxisPosition axis )
		{
			// Keys are the unique names of a tuple's members joined in hierarchy order; a tuple
			// repeated on the axis maps to its last index. GenerateDatabaseFormulas builds operand
			// keys the same way to find their tuples.
			Hashtable mapMemberstoTuple = new Hashtable();

			int axisCount = cellset.Axes[ (int) axis ].Set.Tuples.Count;

			// Number of hierarchies on the current axis
			int axisHierarchyCount = cellset.Axes[ (int) axis ].Set.Hierarchies.Count;

			for(int i = 0; i < axisCount; i++)
			{
				// For each tuple, build a key originally comprised of a tuple definition
				StringBuilder keyOnTupleString = new StringBuilder();
				for(int j = 0; j < axisHierarchyCount; j++)
					keyOnTupleString.Append(cellset.Axes[(int) axis].Set.Tuples[i].Members[j].UniqueName);

				// Now map the tuple definition key to a row index
				mapMemberstoTuple[keyOnTupleString.ToString()] = i;
			}

			return mapMemberstoTuple;
		}

		private Guid ConvertSchemaToGuid( string schema )
		{
			// Matching ignores case and surrounding spaces; any other name throws
			// ArgumentOutOfRangeException.
			schema = schema.ToLower().Trim();

			switch ( schema )
			{
				case "dimensions":
					return ( AdomdSchemaGuid.Dimensions );
				case "hierarchies":
					return ( AdomdSchemaGuid.Hierarchies );
				case "members":
					return ( AdomdSchemaGuid.Members );
				case "memberproperties":
					return ( AdomdSchemaGuid.MemberProperties );
				default:
					throw new System.ArgumentOutOfRangeException("schema", schema, "Unsupported schema name." );
			}
		}

		private string EscapeCubeName( string cubeName )
		{
			// Example: "Sales" becomes "[Sales]" and " [Sales] " becomes "[Sales]"; a name already
			// wrapped in brackets is only trimmed.
			cubeName = cubeName.Trim();

			if ( cubeName.StartsWith("[") && cubeName.EndsWith("]") )
			{
				return ( cubeName );
			}

			return "[" + cubeName + "]";
		}

		/// <summary>
		/// Escapes a value written inside a single-quoted MDX string literal
		/// </summary>
		private static string EscapeMdxString( string value )
		{
			if ( value == null )
				return value;

			// Doubling the quotes keeps a value such as it's inside '...' as 'it''s'; null passes
			// through unchanged.
			return value.Replace( "'", "''" );
		}

		/// <summary>
		/// Returns the connection string with any password hidden, for tracing
		/// </summary>
		private static string HidePassword( string connectionString )
		{
			// Password and PWD values are replaced with asterisks, matching keys without regard to
			// case; a string the builder cannot parse is replaced by a fixed text, so it never
			// reaches the trace.
			try
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = connectionString;

				foreach ( string key in new string[] { "Password", "PWD" } )
				{
					if ( builder.ContainsKey( key ) )
						builder[ key ] = "*****";
				}

				return builder.ConnectionString;
			}
			catch ( ArgumentException )
			{
				return "(connection string hidden)";
			}
		}

		/// <summary>
		/// This method is called to save new members loaded from a datatable
		/// </summary>
		private void AddNewMembers( 
			AdomdCommand command, string cubeName, DataTable newMembersTable, 
			ref Hashtable newMembers, string mmsURL, CredentialCache mmsCredCache )
		{
			// Each row is handled in table order: the decorated Name is parsed into dimension,
			// member part and caption, the other non-null columns except MEMORDER become
			// properties, the service issues a key, the member is created as its parent's last
			// child, and Name -> [dimension].&[key] is recorded in newMembers. A row may therefore
			// name as parent a member created by an earlier row.
			string newMemberName = null;
			string parentName = null;
			string dimensionName = null;
			string newMemberFullName = null;
			int dIndex = -1;
			int eIndex = -1;

			ArrayList propertiesNames = new ArrayList();
			ArrayList propertyValues = new ArrayList();

			StringBuilder newMemberMDX = new StringBuilder();

			ModelManagerService.ModelManagerService service = null;

			// A ModelManagerService URL is required; without one nothing is created and
			// ApplicationException is thrown.
			if ( mmsURL != null && mmsURL != String.Empty )
			{
				service = new ModelManagerService.ModelManagerService();
				service.Url = mmsURL;
				service.PreAuthenticate = true;
				service.Credentials = mmsCredCache;
			}
			else
				throw new System.ApplicationException( "Can not save new members. ModelManagerService has not been installed." );

			TraceFormat.Verbose( "ModelManagerService created.", "Message" );

			// Same DATASOURCE parsing as GetServerNameFromConnectionString, giving an uppercase
			// server name for the service call.
			string connectionString = command.Connection.ConnectionString.ToUpper();
			
			int startIndex = connectionString.IndexOf( "DATASOURCE" );
			startIndex = connectionString.IndexOf( "=", startIndex ) + 1;

			int endIndex = connectionString.IndexOf( ";", startIndex );
			if ( endIndex == -1 )
				endIndex = connectionString.Length;

			string serverName = connectionString.Substring( startIndex, endIndex - startIndex );

			string memberCaption = null;

			bool isSchedule = false;

			for ( int i = 0, j = newMembersTable.Rows.Count; i < j; i++ )
			{
				DataRow currRow = newMembersTable.Rows[i];
				
				//Clear the ArrayLists people this semi-global list...
				propertiesNames.Clear();
				// Lists are reset for every row, so only the current row's columns become
				// properties.
				propertyValues.Clear();

				isSchedule = false;

				string newMemberGUID = null;

				foreach ( DataColumn currColumn in newMembersTable.Columns )
				{

					if ( string.Compare( currColumn.ColumnName, "Name", true ) == 0 )
					{
						// Need to parse inner member name from fully decorated form...
						newMemberFullName = newMemberName = currRow[ currColumn.ColumnName ].ToString();
						// Example: "[Account].[Total].[Sales]" gives dimensionName "Account",
						// newMemberName "[Sales]" and caption "Sales"; a name without "].[" throws
						// ArgumentException.
						dIndex = newMemberName.IndexOf( "].[" );
						if ( dIndex != -1 )
						{
							dimensionName = newMemberName.Substring( 1, dIndex - 1 );
						}
						else
						{
							throw new System.ArgumentException("There new member name is not in right format.");
						}

						eIndex = newMemberName.LastIndexOf( "].[" ) + 2;
						newMemberName = newMemberName.Substring( eIndex, newMemberName.Length - eIndex );

						memberCaption = newMemberName.Substring(1, newMemberName.Length-2);
					}
					else if ( string.Compare( currColumn.ColumnName, "ParentName", true ) == 0 )
					{
						parentName = currRow[ currColumn.ColumnName ].ToString();
					}
					else if ( string.Compare( currColumn.ColumnName, "MEMBER_CAPTION", true ) == 0 )
					{
						// Columns are read in table order, so a nonempty MEMBER_CAPTION replaces
						// the caption parsed from Name only when that column comes after Name.
						if ( currRow[ currColumn.ColumnName ].ToString().Length != 0 )
						{
							memberCaption = currRow[currColumn.ColumnName].ToString();
						}
					}
					else if ( currRow[ currColumn.ColumnName ] != null && 
								currRow[ currColumn.ColumnName ] != DBNull.Value && 
								string.Compare( currColumn.ColumnName.ToString(), "MEMORDER", true ) != 0 )
					{
						propertiesNames.Add( currColumn.ColumnName );
						propertyValues.Add( currRow[ currColumn.ColumnName ].ToString() );
					}
				}


				// Period rows are only traced as errors: no member is created and nothing is added
				// to newMembers for them.
				if ( string.Compare( dimensionName, "Period", true ) == 0 )
				{

					TraceFormat.Error( "Can not add new member to Period dimension.  It is not supported." );
				}
				else
				{
					// If reached here, then this either a variable or entity...

					int memberKeyId = 1000;// Put a base here for safety at the moment...

					// The key comes back in memberKeyId, replacing the value passed in, and the
					// text returned in newMemberGUID is compared with Schedule below.
					service.GetNewSyncMemberID(serverName,cubeName,dimensionName,3,ref memberKeyId,ref newMemberGUID);

					int memberOrder = -1;
					if ( newMembers.Contains( parentName ) )
						memberOrder = this.GetMemberOrder( command, cubeName, newMembers[parentName].ToString(), dimensionName );
					else
						memberOrder = this.GetMemberOrder( command, cubeName, parentName, dimensionName );

					// The new member goes after the parent's current last child, at its MemOrder
					// plus one, or at 1 when the parent has no children.
					memberOrder++;

					newMemberMDX.Remove( 0, newMemberMDX.Length );

					// A parent created earlier in this call is addressed by the key-based name
					// recorded for it in newMembers.
					if ( newMembers.Contains( parentName ) )
						newMemberMDX.Append( string.Format( _createMemberMDX, cubeName, newMembers[parentName].ToString(), newMemberName, memberKeyId.ToString() ) );
					else
						newMemberMDX.Append( string.Format( _createMemberMDX, cubeName, parentName, newMemberName, memberKeyId.ToString() ) );

					// OriginalMember is set to the member's own new key.
					newMemberMDX.Append( string.Format(",[{0}] = '{1}'","OriginalMember",memberKeyId.ToString()));

					// This adds the MemOrder property for the dimension...
					newMemberMDX.Append( string.Format( ",[{0}] = '{1}'", "MemOrder", memberOrder.ToString() ) );

					// This adds all the new member properties...
					for ( int pCount = 0; pCount < propertiesNames.Count; pCount++ )
						newMemberMDX.Append( string.Format( ",[{0}] = '{1}' ", propertiesNames[pCount].ToString(), EscapeMdxString( propertyValues[pCount].ToString() ) ) );

					// Schedule members are forced to AccountType PE and Type D.
					if ( string.Compare( newMemberGUID, "Schedule", true ) == 0 )
						isSchedule = true;
					else
						isSchedule = false;

					// forcing this to be derived for all schedule members...
					if ( isSchedule )
						newMemberMDX.Append(",[AccountType] = 'PE', [Type] = 'D' ");					

					// Attempt to set the caption within the MDX statement first; if that fails,
					// create the member without it and set the description with a separate XMLA update.
					command.CommandText = newMemberMDX + string.Format(",[{0}] = '{1}'","Member_Caption",EscapeMdxString( memberCaption ));

                    // The first attempt includes Member_Caption. If it fails for any reason, the
                    // member is created without it and its description is then set by the XMLA
                    // Update, and failures of these two commands propagate.
                    try
                    {
						command.ExecuteNonQuery();
						TraceFormat.Verbose(command.CommandText,"Message");
                    }
                    catch(Exception)
                    {
						command.CommandText = newMemberMDX.ToString();
						TraceFormat.Verbose(command.CommandText,"Message");
						command.ExecuteNonQuery();

						//XMLA-based update then...
						command.CommandText = 
							string.Format(_updateMemberDescription2005,
							SecurityElement.Escape( command.Connection.Database ), SecurityElement.Escape( cubeName ), SecurityElement.Escape( dimensionName ),
							SecurityElement.Escape( memberCaption ), memberKeyId);
						TraceFormat.Verbose(command.CommandText,"Message");
						command.ExecuteNonQuery();						
					}
					
					// Records the key-based unique name that MoveMembers and SaveData use for this
					// Name; Add throws when two rows share the same Name.
					string fullName = string.Format( "[{0}].&[{1}]", dimensionName, memberKeyId.ToString() );
					newMembers.Add( newMemberFullName, fullName );
				}
			}
		}

		/// <summary>
		/// Each row moves the named member with its descendants under ParentName, translated
		/// through newMembers when the parent was created in this call. It then sets MemOrder to
		/// one past the parent's last child, read before the move, along with the other non-null
		/// columns except MEMORDER as properties.
		/// </summary>
		private void MoveMembers( AdomdCommand command, string cubeName, DataTable movedMembersTable, Hashtable newMembers )
		{
			string movedMemberName = null;
			string parentName = null;
			string dimensionName = null;

			StringBuilder movedMemberMDX = new StringBuilder();

			ArrayList propertiesNames = new ArrayList();
			ArrayList propertyValues = new ArrayList();

			foreach ( DataRow currRow in movedMembersTable.Rows )
			{
				//Clear the ArrayLists people this semi-global list...
				propertiesNames.Clear();
				propertyValues.Clear();
				
				foreach ( DataColumn currColumn in movedMembersTable.Columns )
				{
					if ( string.Compare( currColumn.ColumnName, "Name", true ) == 0 )
					{
						// Need to parse the dimension name from the fully decorated form...
						movedMemberName = currRow[currColumn.ColumnName].ToString();
						int startBracket = movedMemberName.IndexOf( "[" );
						int endBracket = movedMemberName.IndexOf( "]." );
						// The dimension is the text between the first "[" and the first "].";
						// "[Account].[Sales]" gives "Account".
						dimensionName = movedMemberName.Substring( startBracket+1, endBracket-startBracket-1 );
					}
					else if ( string.Compare( currColumn.ColumnName, "ParentName", true ) == 0 )
					{
						parentName = currRow[ currColumn.ColumnName ].ToString();
					}
					else if ( currRow[ currColumn.ColumnName ] != null && 
								currRow[ currColumn.ColumnName ] != DBNull.Value && 
								string.Compare( currColumn.ColumnName, "MEMORDER", true ) != 0 )
					{
						propertiesNames.Add( currColumn.ColumnName );
						propertyValues.Add( currRow[ currColumn.ColumnName ].ToString() );
					}
				}

				int memberOrder = -1;
				if ( newMembers.Contains( parentName ) )
					memberOrder = this.GetMemberOrder( command, cubeName, newMembers[ parentName ].ToString(), dimensionName );
				else
					memberOrder = this.GetMemberOrder( command, cubeName, parentName, dimensionName );

				memberOrder++;

				movedMemberMDX.Remove( 0, movedMemberMDX.Length );
				if ( newMembers.Contains( parentName ) )
					movedMemberMDX.Append( string.Format( _moveMemberWithDescendentsMDX, cubeName, movedMemberName, newMembers[ parentName ].ToString() ) );
				else
					movedMemberMDX.Append( string.Format( _moveMemberWithDescendentsMDX, cubeName, movedMemberName, parentName ) );

				command.CommandText = movedMemberMDX.ToString();
				TraceFormat.Verbose( movedMemberMDX.ToString(), "Message" );
				// The move runs first and the property update follows as a separate command on the
				// same AdomdCommand.
				command.ExecuteNonQuery();

				movedMemberMDX.Remove( 0, movedMemberMDX.Length );
				movedMemberMDX.Append( string.Format( _updateMemberPropertyMDX, cubeName, movedMemberName ) );
				movedMemberMDX.Append( string.Format( ",[{0}] = '{1}' ", "MemOrder", memberOrder.ToString() ) );

				for ( int pCount = 0; pCount < propertiesNames.Count; pCount++ )
					movedMemberMDX.Append( string.Format( ",[{0}] = '{1}' ", propertiesNames[pCount].ToString(), EscapeMdxString( propertyValues[pCount].ToString() ) ) );

				command.CommandText = movedMemberMDX.ToString();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// String columns, in column order, give the member for each coordinate, and the double
		/// column gives the value; other column types are ignored. Each row becomes one
		/// TopDownSpread call, with names created in this call replaced by their key-based names.
		/// </summary>
		private void SaveData( string connectionString, string cubeName, DataTable changedDataTable, Hashtable newMembers )
		{
			// Should be called after new members have been created and added to newMembers.
			int nMemberColumns = 0;
			foreach (DataColumn column in changedDataTable.Columns)
			{
				if (column.DataType == typeof(string))
					nMemberColumns++;
			}

			AsTopDownSpread spreadClass = new AsTopDownSpread();
			// Begin must come before any TopDownSpread; End completes the spread, and any failure
			// cancels it and rethrows.
			spreadClass.BeginTopDownSpread( connectionString, cubeName,null );

			try
			{
				double cellValue = 0;
				// The array is reused for every row, and each row overwrites all nMemberColumns
				// entries.
				string[] members = new string[nMemberColumns];
				
				foreach (DataRow row in changedDataTable.Rows)
				{
					int j = 0;
					foreach (DataColumn column in changedDataTable.Columns)
					{
						if (column.DataType == typeof(string))
						{
							if ( newMembers.Contains( row[column.ColumnName] ) )
								members[j] = newMembers[row[column.ColumnName]].ToString();
							else
								members[j] = row[column.ColumnName].ToString();

							j++;
						}
						else if (column.DataType == typeof(double))
							cellValue = Ixritra.PM.Convert.ToDouble( row[column.ColumnName] );
					}

					spreadClass.TopDownSpread(members, cellValue, -1);
				}
				spreadClass.EndTopDownSpread();
			}
			catch( Exception x )
			{
				TraceFormat.Exception("Error occurred saving data.",x);
				spreadClass.CancelTopDownSpread();
				throw;
			}
		}

		/// <summary>
		/// Queries the MemOrder property of the parent's last child. No cell means the parent has
		/// no child, so 0 is returned and the first child gets 1; more than one cell throws
		/// ApplicationException.
		/// </summary>
		private int GetMemberOrder( AdomdCommand command, string cubeName, string parentName, string dimensionName )
		{
			int memberOrder = -1;

			StringBuilder mdx = new StringBuilder();
			mdx.Append("SELECT {");
			// parentName is inserted as given and must be a member expression; dimensionName and
			// cubeName are bracketed here, so callers pass them without brackets.
			mdx.Append(string.Format("{0}.LastChild",parentName));
			mdx.Append("} Properties [");
			mdx.Append(dimensionName);
			mdx.Append(string.Format("].[MemOrder] on columns from [{0}]",cubeName));

			command.CommandText = mdx.ToString();

			CellSet cellset = null;

			cellset = command.ExecuteCellSet();

			if ( cellset == null || cellset.Cells.Count > 1 )
				throw new System.ApplicationException( string.Format( "Can not get the member order of the last child of {0}", parentName ) );
			
			if ( cellset.Cells.Count == 0 )
				memberOrder = 0;
			else
				memberOrder = Ixritra.PM.Convert.ToInt32( cellset.Axes[0].Set.Tuples[0].Members[0].MemberProperties["MemOrder"].Value );

			return memberOrder;
		}
		#endregion
	}
}
