using System; 
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using Ixritra.PM;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Database
{
	/// <summary>
	/// OLAP Connector that provides access to Action EQL Cube Server.
	/// </summary>
	public class EQLConnector : IDataSourceConnector
	{
		private enum dimensionRestriction
		{
			CatalogName, SchemaName, CubeName, DimensionName, DimensionUniqueName
		};

		private enum hierarchyRestriction
		{
			CatalogName, SchemaName, CubeName, DimensionUniqueName, HierarchyName, HierarchyUniqueName
		};

		private const string         EQLResponseSeparator   = "_|_";
		private	string				_authType = String.Empty;
		private string			    _connectionString = string.Empty;
		private EQLRequester	    _requester;
		private char[]              MemberEscapeChars = {'[', ']'};
        /// <summary>
        /// These are keyed by session name and stay alive until they are dropped or Disconnect is
        /// called.
        /// </summary>
        private Dictionary<string, List<ExpressionElement>> _sessionSetExpressionRPNLists; //Used to assist with session sets.
        private Dictionary<string, ParsedMDXCalculation> _sessionCalcExpressions;

        #region MPC Formula parsing constants and data structures
        /// <summary>
        /// This holds one schedule line: its id, type, name, its formula as stored and as
        /// converted, and the raw names the formula refers to.
        /// </summary>
        private class FormulaInfo
        {
            private int      _memID;
            private string   _memType;
            private string   _memName;
            private string   _originalFormula;
            private string   _convertedFormula;
            private string[] _memReferences;

            public FormulaInfo()
            {
                _memID = -1;
                _memType = string.Empty;
                _memName = string.Empty;
                _originalFormula = string.Empty;
                _convertedFormula = string.Empty;
                _memReferences = null;
            }

            public int MemID
            {
                get
                {
                    return _memID;
                }
                set
                {
                    _memID = value;
                }
            }

            public string MemType
            {
                get
                {
                    return _memType;
                }
                set
                {
                    _memType = value;
                }
            }

            public string MemName
            {
                get
                {
                    return _memName;
                }
                set
                {
                    _memName = value;
                }
            }

            public string OriginalFormula
            {
                get
                {
                    return _originalFormula;
                }
                set
                {
                    _originalFormula = value;
                }
            }

            public string ConvertedFormula
            {
                get
                {
                    return _convertedFormula;
                }
                set
                {
                    _convertedFormula = value;
                }
            }

            public string[] MemReferences
            {
                get
                {
                    return _memReferences;
                }
                set
                {
                    _memReferences = value;
                }
            }
        }

        public enum LineParseStates
        {
            Undefined = 0,
            MemType = 1,
            MemID = 2,
            MemName = 3,
            Unused1 = 4,
            Unused2 = 5,
            Formula = 6
        }
        #endregion


        /// <summary>
        /// Creates a new <see cref="EQLConnector"/> object.
        /// </summary>
        /// <param name="authType">The authenication type to use(SSO/native)</param>
        public EQLConnector(string authType)
        {
			this._authType = authType;
        }

        #region IDataSourceConnector Members

        /// <summary>
        /// Connects to the data source specified. 
        /// </summary>
        /// <param name="connectionString">The connection string to the data source.</param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown when the connection string is invalid.
        /// </exception>
        /// <exception cref="Ixritra.PM.AuthenticationException">
        /// Thrown when the connection was rejected.
        /// </exception>
        /// <exception cref="Ixritra.PM.DatabaseConnectionException">
        /// Thrown when no connection exception could be established.
        /// </exception>
        public void Connect(string connectionString)
		{
		    // The connection is tested before any state is stored, so a failed Connect leaves the
		    // previous connection in place.
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			tempRequester.TestConnectionWithErrors();
			_connectionString = connectionString;
			_requester = tempRequester;
		}

		/// <summary>
		/// Disconnects from the data source.
		/// </summary>
		public void Disconnect()
		{
			_connectionString = string.Empty;
			_requester = null;
            _sessionCalcExpressions = null;
            _sessionSetExpressionRPNLists = null;
        }

		/// <summary>
		/// Runs the MDX query.
		/// </summary>
		/// <param name="connectionString">Connection string</param>
		/// <param name="mdxQuery">MDX Query to run</param>
		/// <returns>The cube data resulting from running the query</returns>
		/// <exception cref="System.InvalidOperationException">
		/// Thrown when the connection string is invalid.
		/// </exception>
		/// <exception cref="AuthenticationException">
		/// Thrown when the connection was rejected.
		/// </exception>
		/// <exception cref="DatabaseConnectionException">
		/// Thrown when no connection exception could be established.
		/// </exception>
		public string GetData(string connectionString, string mdxQuery)
		{
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			return (GetData(tempRequester, mdxQuery));
		}

		/// <summary>
		/// Runs the MDX query.
		/// </summary>
		/// <param name="mdxQuery">MDX Query to run</param>
		/// <returns>The cube data resulting from running the query</returns>
		/// <exception cref="InvalidOperationException">
		/// Thrown when Connect has not been successfully performed first.
		/// </exception>
		public string GetData(string mdxQuery)
		{
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can get data.");
            }
			return (GetData(_requester, mdxQuery));
		}

		/// <summary>
		/// Tests the connection to the datasource represented by the 
		/// given connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to use in testing;
		/// this does not have to be connected already</param>
		public bool TestConnection(string connectionString)
		{
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			return (tempRequester.TestConnection());
		}

		/// <summary>
		/// Retrieve the formulas of computed constructs in the OLAP Cube.
		/// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="mdxQuery">MDX Query of the grid to retrieve formulas</param>
        /// <param name="mmsCredCache">MMS client credentials</param>
        /// <param name="mmsURL">MMS URL</param>
        /// <returns>A string of all the formulas in the cube</returns>
        public string[] GetFormulas(string connectionString, string mdxQuery, int rowOffset, int colOffset, CredentialCache mmsCredCache, string mmsURL)
		{
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			return (GetFormulas(mdxQuery, rowOffset, colOffset, tempRequester));
		}

        /// <summary>
        /// Retrieve the formulas of computed constructs in the OLAP Cube.
        /// </summary>
        /// <param name="mdxQuery">MDX Query of the grid to retrieve formulas</param>
        /// <param name="rowOffset">Row offset used to write formulas</param>
        /// <param name="colOffset">Col offset used to write formulas</param>
        /// <param name="mmsCredCache">MMS client credentials</param>
        /// <param name="mmsURL">MMS URL</param>
        /// <returns>A string of all the formulas in the cube</returns>
        public string[] GetFormulas(string mdxQuery, int rowOffset, int colOffset, CredentialCache mmsCredCache, string mmsURL)
		{
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can get formulas.");
            }
            return (GetFormulas(mdxQuery, rowOffset, colOffset, _requester));
		}

		/// <summary>
		/// Gets Meta Data from the datasource.
		/// </summary>
		/// <param name="connectionString">Connection string</param>
		/// <param name="schema">Schema requested</param>
		/// <param name="restrictions">restrictions to put on this request</param>
		/// <returns>The meta data dataset</returns>
		/// <remarks>The schema to retrieve. It must be one of the values shown below.
		///		<list type="bullet">
		///		    <item>
		///				<description>DIMENSIONS</description>
		///			</item>
		///			<item>
		///				<description>HIERARCHIES</description>
		///			</item>
		///			<item>
		///				<description>CUBES</description>
		///			</item>
		///			<item>
		///				<description>LEVELS</description>
		///			</item>
		///			<item>
		///				<description>PROPERTIES</description>
		///			</item>
		///		</list>
		/// </remarks>
		/// <exception cref="System.InvalidOperationException">
		/// Thrown when the connection string is invalid.
		/// </exception>
		/// <exception cref="AuthenticationException">
		/// Thrown when the connection was rejected.
		/// </exception>
		/// <exception cref="DatabaseConnectionException">
		/// Thrown when no connection exception could be established.
		/// </exception>
		public DataSet GetMetaData(string connectionString, string schema, object[] restrictions)
		{
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			return (GetMetaData(schema, restrictions, tempRequester));
		}

		/// <summary>
		/// Gets Meta Data from the datasource.
		/// </summary>
		/// <param name="schema">Schema requested</param>
		/// <param name="restrictions">optional restrictions to put on this request</param>
		/// <returns>The meta data dataset</returns>
		/// <remarks>The schema to retrieve. It must be one of the values shown below.
		///		<list type="bullet">
		///		    <item>
		///				<description>DIMENSIONS</description>
		///			</item>
		///			<item>
		///				<description>HIERARCHIES</description>
		///			</item>
		///			<item>
		///				<description>CUBES</description>
		///			</item>
		///			<item>
		///				<description>LEVELS</description>
		///			</item>
		///			<item>
		///				<description>PROPERTIES</description>
		///			</item>
		///		</list>
		/// </remarks>
		/// <exception cref="InvalidOperationException">
		/// Thrown when Connect has not been successfully performed first.
		/// </exception>
		public DataSet GetMetaData(string schema, object[] restrictions)
		{
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can get meta data.");
            }
			return (GetMetaData(schema, restrictions, _requester));
		}

		/// <summary>
		/// Get all member names for the provided levels.
		/// </summary>
		/// <param name="connectionString">The string used to connect to the cube.</param>
        /// <param name="memberSet">The set of members</param>
		/// <returns>The members in the cube that match the cube and level, 
		/// which includes the name, caption, description and root members</returns>
		/// <exception cref="InvalidOperationException">
		/// Thrown when Connect has not been successfully performed first.
		/// </exception>
        public DataTable GetMembersWithNameAndDescription(string connectionString, string cube, DataTable memberSet)
		{
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			return (GetmembersWithNameAndDescription(cube, memberSet, tempRequester));
		}

		/// <summary>
		/// Get all member names for the provided levels.
		/// </summary>
        /// <param name="memberSet">The set of members</param>
		/// <returns>The members in the cube that match the cube and level, 
		/// which includes the name, caption, description and root members</returns>
		/// <exception cref="InvalidOperationException">
		/// Thrown when Connect has not been successfully performed first.
		/// </exception>
        public DataTable GetMembersWithNameAndDescription(string cube, DataTable memberSet)
		{
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can get members.");
            }
			return (GetmembersWithNameAndDescription(cube, memberSet, _requester));
		}

		/// <summary>
		/// Get all member names for the provided levels.
		/// </summary>
        /// <param name="connectionString">The string used to connect to the cube.</param>
		/// <param name="cube">The cube to get the members for.</param>
		/// <param name="memberSet">The levels to get the members for.</param>
		/// <returns>The members in the cube that match the cube, include, usemulti, and the levels, 
		/// which includes the name, caption, description and root members</returns>
		/// <exception cref="System.InvalidOperationException">
		/// Thrown when the connection string is invalid.
		/// </exception>
		/// <exception cref="AuthenticationException">
		/// Thrown when the connection was rejected.
		/// </exception>
		/// <exception cref="DatabaseConnectionException">
		/// Thrown when no connection exception could be established.
		/// </exception>
		public DataTable GetMembers(string connectionString, string cube, DataTable memberSet)
		{
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			return (GetMembers(cube, memberSet, tempRequester));
		}

		/// <summary>
		/// Get all member names for the provided levels.
		/// </summary>
		/// <param name="cube">The cube to get the members for.</param>
		/// <param name="memberSet">The levels to get the members for.</param>
		/// <returns>The members in the cube that match the cube, include, usemulti, and the levels, 
		/// which includes the name, caption, description and root members</returns>
		/// <exception cref="InvalidOperationException">
		/// Thrown when Connect has not been successfully performed first.
		/// </exception>
		public DataTable GetMembers(string cube, DataTable memberSet)
		{
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can get members.");
            }
			return (GetMembers(cube, memberSet, _requester));
		}
		
		/// <summary>
		/// Writes the datasource's structure and data.
		/// </summary>
		/// <param name="connectionString">Connection string</param>
		/// <param name="cubeName">Name of the cube</param>
        /// <param name="changes">The changes</param>
        /// <param name="mmsCredCache">MMS client credentials</param>
        /// <param name="mmsURL">MMS URL</param>
        public void WriteStructureAndData(string connectionString, string cubeName, DataSet changes, string mmsURL, CredentialCache mmsCredCache)
        {
		    EQLRequester tempRequester = new EQLRequester(connectionString, _authType);
			WriteStructureAndData(changes, tempRequester);
		}

		/// <summary>
		/// Writes the datasource's structure and data.
		/// </summary>
		/// <param name="cubeName">Name of the cube</param>
        /// <param name="changes">The changes</param>
        /// <param name="mmsCredCache">MMS client credentials</param>
        /// <param name="mmsURL">MMS URL</param>
        public void WriteStructureAndData(string cubeName, DataSet changes, string mmsURL, CredentialCache mmsCredCache)
        {
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can write data.");
            }
			WriteStructureAndData(changes, _requester);
		}

        /// <summary>
        /// writes a given data value for the passed dimensions and members
        /// </summary>
        /// <param name="connectionString">the connection back to the cube</param>
        /// <param name="dimensions">the list of dimensions for the
        /// data value</param>
        /// <param name="members">the list of members for the data
        /// value</param>
        /// <param name="value">the value to write</param>
        /// <param name="weightMembers">optional weight members</param>
        public void WriteDataValue(string connectionString, string[] dimensions, string[] members, double value, string[] weightMembers)
		{
            char[] MemberEscapeChars = new char[] { '[', ']' };
			if (dimensions.Length != members.Length)
			{
				throw new ArgumentException("Members array must be the same size as the dimensions array", "members" );
			}

			EQLRequester datasource = new EQLRequester(connectionString, _authType);

            string userName = datasource.DatabaseUsername;
            string password = datasource.DatabasePassword;
            // A username of "unused", compared case-insensitively, sends empty credentials in the
            // request.
            if (string.Compare(userName, "unused", true) == 0) //unused means use windows auth
            {
                userName = "";
                password = "";
            }


			for (int i = 0; i < dimensions.Length; i++)
			{
                dimensions[i] = dimensions[i].Trim(MemberEscapeChars);
			}


			for (int i = 0; i < members.Length; i++)
			{
				// The text up to and including "]." is cut off, leaving the member part of
				// "[Dim].[Member]". If "].[" is absent, IndexOf gives -1 and Substring(1) drops
				// only the first character.
				int endDimension = members[i].IndexOf("].[");
				members[i] = members[i].Substring(endDimension + 2);
                members[i] = members[i].Trim(MemberEscapeChars);
			}

			StringBuilder requestString = new StringBuilder();

			requestString.Append(string.Format("WRITEBACK unused TRANSACTION DATASOURCE \n",new object[0]));
			requestString.Append(string.Format("unused BPRFIN APPNAME \"{0}\" DBNAME \"{1}\" SERVER \"{2}\" USER \"{3}\" PW \"{4}\"\n",datasource.ApplicationName, datasource.DatabaseName, datasource.DatabaseServer,userName, password));
			requestString.Append("UNIQUENAMES TDS ");

            if (weightMembers != null && weightMembers.Length > 0)
            {
                bool tdsopen = true;
                for (int i = 0; i < weightMembers.Length; i++)
                {
                    if (weightMembers[i] != null && !string.IsNullOrEmpty(weightMembers[i]))
                    {
                        int endDimension = weightMembers[i].IndexOf("].[");
                        string justMember = weightMembers[i].Substring(endDimension + 2);
                        justMember = justMember.Trim(MemberEscapeChars);
                        if (tdsopen)
                        {
                            // Weights are matched to dimensions by position, so weightMembers must
                            // not be longer than dimensions. Null or empty entries are skipped,
                            // and the parenthesis is opened only on the first weight written.
                            requestString.AppendFormat("TDSWEIGHT(\"{0}\", \"{1}\"", dimensions[i], justMember);
                            tdsopen = false;
                        }
                        else
                        {
                            requestString.AppendFormat(", \"{0}\", \"{1}\"", dimensions[i], justMember);
                        }
                    }
                }
                if (!tdsopen)
                {
                    requestString.Append(") ");
                }
            }

			requestString.Append("\n");

			// A single data row is written, with one quoted member per dimension followed by the
			// value.
			requestString.AppendFormat("WRITEDATA 1 {0} ", dimensions.Length);			
			
			for (int i = 0; i < dimensions.Length; i++)
			{
				requestString.Append("\"" + dimensions[i] + "\" ");
			}

            requestString.Append("\n");

			for (int i = 0; i < members.Length; i++)
			{
				requestString.Append("\"" + members[i] + "\" ");
			}

			//Due to the issue about 'NumberDecimalSeparator' default value of en-us will be used for calling number.ToString()
			//these code will not be changed until a Class Number data type is createed.
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");	
			requestString.Append(value.ToString(culture.NumberFormat));

			string response = (string)datasource.SendNativeRequest(requestString.ToString());
			StringReader responseReader = new StringReader(response);

			string match = "WRITEERROR";  
			string writeResponse = responseReader.ReadLine();
			// The response is scanned line by line for WRITEERROR. If the marker never appears,
			// ReadLine returns null and the loop throws.
			while (writeResponse.IndexOf(match) == -1)
			{
				writeResponse = responseReader.ReadLine();
			}

			// String.Trim returns a new string, and the result here is discarded, so writeResponse
			// is unchanged.
			writeResponse.Trim();
			int returnCodeIndex = writeResponse.IndexOf(match);
			// The return code starts one character after the marker, which skips the separating
			// space. Any code other than "0" rejects the write and the whole response is thrown.
			returnCodeIndex = returnCodeIndex + match.Length + 1;
			
			string returnCode = writeResponse.Substring(returnCodeIndex);          
			returnCode.Trim();

			if (returnCode != "0")
			{
				throw new InvalidOperationException(response);
			}
		}

        /// <summary>
        /// This method will return any EQL dataset that the analytics server can return.  long as editing the server's index.html is possible.
        /// </summary>
        /// <param name="connectionString">The connectionstring. If the Server is EQLRequester.NoViewServerName, the EQL udml will be passed straight to the
        /// OLAP EQl server.  This will always return an error to the client, but can be used for testing / debugging on the Ixritra analytics server.</param>
        /// <param name="query"> The query string to execute. If the udml is SPLIT / COMBINE the usesView parameter should be false, otherwise 
        /// it should be true, so that
        ///   the bprsubsess tables will be created, which we need for multi-user update. </param>
        /// <param name="usesView">True if the query uses split or combine </param>
        /// <returns></returns>
        public DataSet GetDWDataset(string connectionString, string query, bool usesView)
        {
            
            EQLRequester tempRequester = new EQLRequester(connectionString,_authType);
            // usesView picks the dataset call that uses the view. The view-independent call is
            // used otherwise.
            if (usesView)
            {
                return tempRequester.GetDataset(query);
            }
            return tempRequester.GetDatasetViewIndependent(query);
        }

        /// <summary>
        /// This method will return any EQL dataset that the analytics server can return.  long as editing the server's index.html is possible.
        /// </summary>
        /// <param name="query"> The query string to execute. If the udml is SPLIT / COMBINE the usesView parameter should be false, otherwise 
        /// it should be true, so that
        ///   the bprsubsess tables will be created, which we need for multi-user update. </param>
        /// <param name="usesView">True if the query uses split or combine </param>
        /// <returns></returns>
        public DataSet GetDWDataset(string query, bool usesView)
        {
            if (_requester == null)
            {
                throw new InvalidOperationException("You must Connect before you can get a dataset.");
                
            }
            if (usesView)
            {
                return _requester.GetDataset(query);
            }
            return _requester.GetDatasetViewIndependent(query);
        }

        /// <summary>
        /// Process the conneciton string in preparation for consumption by an OLAP connector
        /// </summary>
        /// <param name="connectionString">The connection string to be processed</param>
        /// <returns>The processed connection string</returns>
        public string ProcessConnectionString(string connectionString)
        {
            return connectionString;
        }

		#endregion

		/// <summary>
		/// Builds the member table, including descriptions and names, for the requested member set.
		/// </summary>
		/// <param name="cube">The cube to get the members for.</param>
		/// <param name="memberSet">The set of members</param>
		/// <param name="requester">the requester to use</param>
		/// <returns>The member table</returns>
		private DataTable GetmembersWithNameAndDescription(string cube, DataTable memberSet, EQLRequester requester)
		{
			MDXMemberCollection members = GetMembersInternal(requester, cube, memberSet);

			DataTable memberTable = new DataTable("memberTable");
			memberTable.Columns.Add("MEMBER_UNIQUE_NAME", Type.GetType("System.String"));
			memberTable.Columns.Add("MEMBER_CAPTION", Type.GetType("System.String"));
			memberTable.Columns.Add("PARENT_UNIQUE_NAME", Type.GetType("System.String"));
			memberTable.Columns.Add("CHILDREN_CARDINALITY", Type.GetType("System.Int32"));
			memberTable.Columns.Add("MEMBER_DESCRIPTION", typeof(string));
			memberTable.Columns.Add("MEMBER_NAME", typeof(string));
			memberTable.Columns.Add("GRAYED", typeof(bool));
			memberTable.Columns.Add("NOT_SELECTABLE", typeof(bool));

			foreach (MDXMember member in members)
			{
				// The member's own UniqueName is rebracketed in place, so the member object is
				// changed as well as the row.
				member.UniqueName = "[" + member.UniqueName + "]";
				string parentName = string.Empty;
				if (member.Parent != null)
				{
					parentName = "[" + member.Parent.UniqueName + "]";
				}
				memberTable.Rows.Add(new object[] { member.UniqueName, member.Caption, parentName, member.ChildCount, member.Description, member.Name });
			}
			return memberTable;
		}

		/// <summary>
		/// Builds the member table for the requested member set.
		/// </summary>
		/// <param name="cube">The cube to get the members for.</param>
		/// <param name="memberSet">The levels to get the members for.</param>
		/// <param name="requester">the requester to use</param>
		/// <returns>The member table</returns>
		private DataTable GetMembers(string cube, DataTable memberSet, EQLRequester requester)
		{
			MDXMemberCollection members = GetMembersInternal(requester, cube, memberSet);

			DataTable memberTable = new DataTable("memberTable");
			memberTable.Columns.Add("MEMBER_UNIQUE_NAME", Type.GetType("System.String"));
			memberTable.Columns.Add("MEMBER_CAPTION", Type.GetType("System.String"));
			memberTable.Columns.Add("PARENT_UNIQUE_NAME", Type.GetType("System.String"));
			memberTable.Columns.Add("CHILDREN_CARDINALITY", Type.GetType("System.Int32"));
			memberTable.Columns.Add("GRAYED", typeof(bool));
			memberTable.Columns.Add("NOT_SELECTABLE", typeof(bool));
			memberTable.Columns.Add("LEVEL_NUMBER", typeof(int));
			memberTable.Columns.Add("LEVEL_UNIQUE_NAME", typeof(string));

			foreach (MDXMember member in members)
			{
				string uniqueName = "[" + member.UniqueName + "]";
				string parentName = string.Empty;
				string levelName = string.Empty;
				if (member.Parent != null && !string.IsNullOrEmpty(member.Parent.UniqueName))
				{
					parentName = "[" + member.Parent.UniqueName + "]";
				}
				// ParentLevel is read without a null check, so every member is expected to have
				// one.
				if (!string.IsNullOrEmpty(member.ParentLevel.UniqueName))
				{
					levelName = "[" + member.ParentLevel.UniqueName + "]";
				}
				memberTable.Rows.Add(new object[] { uniqueName, member.Caption, parentName, member.ChildCount, false, false, member.LevelDepth, levelName });
			}
			return memberTable;
		}

		/// <summary>
		/// Collects the members described by each row of the member set.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="cube">The cube to get the members for.</param>
		/// <param name="memberSet">The rows describing the members to get.</param>
		/// <returns>The distinct members found</returns>
		private MDXMemberCollection GetMembersInternal(EQLRequester requester, string cube, DataTable memberSet)
		{
			MDXMemberCollection allMembers = new MDXMemberCollection();

			foreach (DataRow row in memberSet.Rows)
			{
				MDXMemberCollection members = null;
				string memberName = string.Empty;
				// A row with an empty MEMBER means the whole dimension, or the hierarchy when one
				// is given. Otherwise NUM_LEVELS and SKIP_LEVELS choose which descendants to
				// fetch.
				if (row["MEMBER"] != DBNull.Value)
				{
					memberName = row["MEMBER"].ToString();
				}

				if (string.IsNullOrEmpty(memberName))
				{
					string dimensionName = row["DIMENSION"].ToString();
					// Names arrive bracketed, and the first and last characters are removed, so
					// "[Time]" becomes "Time".
					dimensionName = dimensionName.Substring(1, dimensionName.Length - 2);
					string hierarchyName = row["HIERARCHY"].ToString();

					MDXElement element = new MDXDimension();
					element.UniqueName = dimensionName;
					if (hierarchyName.Length > 0)
					{
						hierarchyName = hierarchyName.Substring(1, hierarchyName.Length - 2);
						MDXHierarchy hierarchy = new MDXHierarchy();
						hierarchy.UniqueName = hierarchyName;
						hierarchy.ParentDimension = new MDXDimension();
						hierarchy.ParentDimension.UniqueName = dimensionName;
						element = hierarchy;
					}
					members = requester.GetAllHierarchyMembers(element);
				}
				else
				{
					memberName = memberName.Substring(1, memberName.Length - 2);
					bool includeBase = bool.Parse(row["INCLUDE_BASE"].ToString());
					int numLevels = int.Parse(row["NUM_LEVELS"].ToString());
					int skipLevels = int.Parse(row["SKIP_LEVELS"].ToString());

					MDXMember member = new MDXMember();
					member.UniqueName = memberName;

					// NUM_LEVELS 0 returns only the member itself. 1 uses SKIP_LEVELS as a mode:
					// -1 for all descendants, -2 for the member's level, 0 for children, and any
					// other value for a window. -1 returns the full subtree.
					switch (numLevels)
					{
						case 0:
							members = new MDXMemberCollection();
							members.Add(member);
							requester.RetrieveMemberInfo(members);
							break;

						case 1:
							if (skipLevels == -1)
							{
								// 999999 acts as an unbounded depth.
								members = requester.GetDescendants(member, 999999, DescendantsFlags.After, SelectionType.All);
								if (members == null)
								{
									TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
								}
								if (includeBase)
								{
									MDXMemberCollection baseMembers = new MDXMemberCollection();
									baseMembers.Add(member);
									requester.RetrieveMemberInfo(baseMembers);
									if (members == null)
									{
										members = new MDXMemberCollection();
									}
									// The base member is inserted at the front, ahead of its
									// descendants.
									members.Insert(0, member);
								}
							}
							else if (skipLevels == -2)
							{
								members = requester.GetAllMembersSameLevel(member);
								if (members == null)
								{
									TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
								}
							}
							else if (skipLevels == 0)
							{
								if (includeBase)
								{
									members = requester.GetDescendants(member, 1, DescendantsFlags.SelfAndBefore, SelectionType.All);
								}
								else
								{
									members = requester.GetDescendants(member, 1, DescendantsFlags.Self, SelectionType.All);
								}
								if (members == null)
								{
									TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
								}
							}
							else
							{
								// The window is made by fetching numLevels + skipLevels levels and
								// then removing the first skipLevels levels.
								members = requester.GetDescendants(member, numLevels + skipLevels, DescendantsFlags.SelfAndBefore, SelectionType.All);
								MDXMemberCollection skippedMembers = requester.GetDescendants(member, skipLevels, DescendantsFlags.SelfAndBefore, SelectionType.All);
								if (members == null || skippedMembers == null)
								{
									TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
								}
								else
								{
									members.Except(skippedMembers);
									if (includeBase)
									{
										MDXMemberCollection baseMembers = new MDXMemberCollection();
										baseMembers.Add(member);
										requester.RetrieveMemberInfo(baseMembers);
										members.Insert(0, member);
									}
								}
							}
							break;

						case -1:
							if (includeBase)
							{
								members = requester.GetDescendants(member, 0, DescendantsFlags.SelfAndAfter, SelectionType.All);
							}
							else
							{
								members = requester.GetDescendants(member, 1, DescendantsFlags.SelfAndAfter, SelectionType.All);
							}
							if (members == null)
							{
								TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
							}
							break;

						default:
							if (skipLevels == 0)
							{
								members = requester.GetDescendants(member, numLevels, DescendantsFlags.SelfAndBefore, SelectionType.All);
								if (members == null)
								{
									TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
								}
								else if (!includeBase)
								{
									members.Remove(memberName);
								}
							}
							else
							{
								members = requester.GetDescendants(member, numLevels + skipLevels, DescendantsFlags.SelfAndBefore, SelectionType.All);
								MDXMemberCollection skippedMembers = requester.GetDescendants(member, skipLevels, DescendantsFlags.SelfAndBefore, SelectionType.All);
								if (members == null || skippedMembers == null)
								{
									TraceFormat.Warning("GetMembers requesting member " + memberName + " not visible to user.");
								}
								else
								{
									members.Except(skippedMembers);
									if (includeBase)
									{
										MDXMemberCollection baseMembers = new MDXMemberCollection();
										baseMembers.Add(member);
										requester.RetrieveMemberInfo(baseMembers);
										members.Insert(0, member);
									}
								}
							}
							break;
					}
				}

				if (members != null)
				{
					foreach (MDXMember foundMember in members)
					{
						// Members are deduplicated by unique name across all rows, and the first
						// occurrence keeps its position.
						if (!allMembers.Contains(foundMember.UniqueName))
						{
							allMembers.Add(foundMember);
						}
					}
				}
			}
			return allMembers;
		}

		/// <summary>
		/// Writes the rows of the "Data" table back to the datasource.
		/// </summary>
		/// <param name="changes">The changes</param>
		/// <param name="requester">the requester to use</param>
		private static void WriteStructureAndData(DataSet changes, EQLRequester requester)
		{
			DataTable dataTable = changes.Tables["Data"];
			// An empty Data table returns without contacting the server.
			if (dataTable.Rows.Count == 0)
			{
				return;
			}

			string userName = requester.DatabaseUsername;
			string password = requester.DatabasePassword;
			if (string.Compare(userName, "unused", true) == 0) //unused means use windows auth
			{
				userName = "";
				password = "";
			}
			string databaseType = requester.DatabaseType;

			StringBuilder requestString = new StringBuilder();
			requestString.Append(string.Format("WRITEBACK unused TRANSACTION DATASOURCE \n", new object[0]));
			requestString.Append(string.Format("unused {5} APPNAME \"{0}\" DBNAME \"{1}\" SERVER \"{2}\" USER \"{3}\" PW \"{4}\"\n", requester.ApplicationName, requester.DatabaseName, requester.DatabaseServer, userName, password, databaseType));
			requestString.Append("UNIQUENAMES ");
			// TDS is added to the UNIQUENAMES line for every database type except BPRRATE.
			if (string.Compare(databaseType, "BPRRATE", StringComparison.OrdinalIgnoreCase) != 0)
			{
				requestString.Append("TDS ");
			}
			requestString.Append("\n");

			double value = 0d;
			string memberName = string.Empty;
			string dimensionName = string.Empty;
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
			StringBuilder dataLines = new StringBuilder();
			StringBuilder dimensionList = new StringBuilder();
			char[] escapeChars = new char[] { '[', ']' };
			int rowCount = 0;
			int dimensionCount = 0;
			int index = -1;

			foreach (DataRow row in dataTable.Rows)
			{
				foreach (DataColumn column in row.Table.Columns)
				{
					// Every string column is treated as a dimension and every double column as the
					// value. Column order sets the dimension order, and the dimension list is
					// built only from the first row.
					if (column.DataType == typeof(string))
					{
						if (rowCount == 0)
						{
							dimensionName = column.ColumnName;
							dimensionName = dimensionName.Trim(escapeChars);
							dimensionList.Append("\"" + dimensionName + "\" ");
							dimensionCount++;
						}
						memberName = row[column.ColumnName].ToString();
						index = memberName.IndexOf("].[");
						memberName = memberName.Substring(index + 2);
						memberName = memberName.Trim(escapeChars);
						dataLines.Append("\"" + memberName + "\" ");
					}
					if (column.DataType == typeof(double))
					{
						// If a row has several double columns the last one wins. If it has none,
						// the previous row's value carries over.
						value = Convert.ToDouble(row[column.ColumnName]);
					}
				}
				dataLines.Append(value.ToString(culture.NumberFormat));
				dataLines.Append("\n");
				rowCount++;
			}

			// The header states the row count and dimension count, so every row must supply one
			// member for each string column.
			requestString.Append(string.Format("WRITEDATA {0} {1} {2} \n", rowCount, dimensionCount, dimensionList.ToString()));
			requestString.Append(dataLines.ToString());

			string response = (string)requester.SendNativeRequest(requestString.ToString());
			StringReader responseReader = new StringReader(response);

			string match = "WRITEERROR";
			string writeResponse = responseReader.ReadLine();
			while (writeResponse.IndexOf(match) == -1)
			{
				writeResponse = responseReader.ReadLine();
			}

			writeResponse.Trim();
			index = writeResponse.IndexOf(match);
			index = index + match.Length + 1;

			string returnCode = writeResponse.Substring(index);
			returnCode.Trim();

			if (returnCode != "0")
			{
				throw new InvalidOperationException(response);
			}
		}

		/// <summary>
		/// Gets a string representing the MDX query results.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="mdxQuery">MDX query to run</param>
		/// <returns>A string of cube data resulting from the MDX query</returns>
		private string GetData(IOLAPRequester requester, string mdxQuery)
		{
            Expression expression = new Expression();
            expression.LoadExpression(mdxQuery, Expression.SyntaxTypes.MDX);
            // Session sets and calculations persist across GetData calls on this connector, and
            // Disconnect clears them.
            string returnString = (string)expression.Evaluate(requester, _sessionSetExpressionRPNLists, _sessionCalcExpressions);

            //If session sets were made, need to put them in the EQL-side list
            if (expression.NewSessionSets != null && expression.NewSessionSets.Count > 0)
            {
                if (_sessionSetExpressionRPNLists == null)
                {
                    _sessionSetExpressionRPNLists = new Dictionary<string, List<ExpressionElement>>(expression.NewSessionSets.Count);
                }
                Dictionary<string, List<ExpressionElement>>.KeyCollection sessions = expression.NewSessionSets.Keys;
                foreach(string sessionName in sessions)
                {
                    if(_sessionSetExpressionRPNLists.ContainsKey(sessionName))
                    {
                        // Redefining an existing session set name throws. Sets that were added
                        // earlier in the loop stay registered.
                        throw new MDXEvaluationException("There is already a session set named \"" + sessionName + "\" defined");
                    }
                    _sessionSetExpressionRPNLists.Add(sessionName, expression.NewSessionSets[sessionName]);
                }
            }
            //If session sets were dropped, need to clean out the EQL-side list
            if(expression.DroppedSessionSets != null && expression.DroppedSessionSets.Count > 0)
            {
                if (_sessionSetExpressionRPNLists == null)
                {
                    throw new MDXEvaluationException("There are not any session sets defined");
                }
                Dictionary<string,string>.KeyCollection sessions = expression.DroppedSessionSets.Keys;
                foreach(string sessionName in sessions)
                {
                    // Dropping a name that is not defined throws, which stops processing the
                    // remaining drops.
                    if(!_sessionSetExpressionRPNLists.ContainsKey(sessionName))
                    {
                        throw new MDXEvaluationException("There is not a session set named \"" + sessionName + "\" defined");
                    }
                    //One of the sessions we need to drop has an RPN list that was defined in a previous Evaluate call,
                    // so the Expression class doesn't know about it.
                    _sessionSetExpressionRPNLists.Remove(sessionName);
                }
            }

            //If session calculations were made, need to put them in the EQL-side list
            if (expression.NewSessionCalculations != null && expression.NewSessionCalculations.Count > 0)
            {
                if (_sessionCalcExpressions == null)
                {
                    _sessionCalcExpressions = new Dictionary<string, ParsedMDXCalculation>(expression.NewSessionCalculations.Count);
                }
                Dictionary<string, ParsedMDXCalculation>.KeyCollection sessions = expression.NewSessionCalculations.Keys;
                foreach (string sessionName in sessions)
                {
                    if (_sessionCalcExpressions.ContainsKey(sessionName))
                    {
                        throw new MDXEvaluationException("There is already a session calculation named \"" + sessionName + "\" defined");
                    }
                    _sessionCalcExpressions.Add(sessionName, expression.NewSessionCalculations[sessionName]);
                }
            }

            //If session calculations were dropped, need to clean out the EQL-side list
            if (expression.DroppedSessionCalculations != null && expression.DroppedSessionCalculations.Count > 0)
            {
                if (_sessionCalcExpressions == null)
                {
                    throw new MDXEvaluationException("There are not any session calculations defined");
                }
                Dictionary<string, string>.KeyCollection sessions = expression.DroppedSessionCalculations.Keys;
                foreach (string sessionName in sessions)
                {
                    if (!_sessionCalcExpressions.ContainsKey(sessionName))
                    {
                        throw new MDXEvaluationException("There is not a session calculation named \"" + sessionName + "\" defined");
                    }
                    _sessionCalcExpressions.Remove(sessionName);
                }                
            }
            return returnString;
		}

		/// <summary>
		/// Retrieve the formulas of computed constructs in the OLAP Cube.
		/// </summary>
		/// <param name="mdxQuery">MDX Query of the grid to retrieve formulas</param>
        /// <param name="rowOffset">Row offset used to write formulas</param>
        /// <param name="colOffset">Col offset used to write formulas</param>
		/// <param name="requester">the requester to use</param>
		/// <returns>A string of all the formulas in the cube</returns>
		private string[] GetFormulas(string mdxQuery, int rowOffset, int colOffset, EQLRequester requester)
		{
			// Store all the parings of ModelID to formula.
			Dictionary<int, FormulaInfo> idToFormulaMap     = null;
			Dictionary<string, int>      nameToIdMap        = null;
			Dictionary<int, int>         allowedLineIDMap   = null;

			// Maintain the calculated cells positions
			Hashtable columnMapKeyToTuple   = null;
			Hashtable rowMapKeyToTuple      = null;
			Hashtable parentToChildren      = null;
			Hashtable scheduleMapKeyToTuple = null;

			// A list maintaining the schedule IDs corresponding to members on the schedule dimension's axis.
			 ArrayList    lineIdList         = null;

			// The axis number containing the schedule dimension, and the location on that axis
			int scheduleAxisNum               = -1;
			int scheduleHierarchyNum          = -1;

			// The grid query runs through GetData, so any session sets it defines are registered
			// on this connector.
			string loadResponse               = GetData(requester, mdxQuery);
			
			XmlReader reader                  = XmlReader.Create(new StringReader(loadResponse));
			Microsoft.AnalysisServices.AdomdClient.CellSet cellSet = Microsoft.AnalysisServices.AdomdClient.CellSet.LoadXml(reader);
			reader.Close();
        
            ParseCellSetXML(requester,
				cellSet, 
				ref columnMapKeyToTuple, 
				ref rowMapKeyToTuple, 
				ref parentToChildren, 
				ref scheduleMapKeyToTuple,
				ref lineIdList,
				ref scheduleAxisNum,
				ref scheduleHierarchyNum);

            bool scheduleDim = false;
            
			if (scheduleAxisNum != -1)
            {
				scheduleDim=true;
            }
            
			// Get the formula from the spreadsheet model and execute necessary translations if the grid contains the schedule dimension
			// else just get the data normally
			if (scheduleDim && lineIdList.Count > 0)
			{
                //Form a map of nameToIdMap and allowedLineIdMap to be used later for quick lookup
                allowedLineIDMap = new Dictionary<int, int>();
                StringBuilder nameQueryResponse = new StringBuilder();
                int lineID;

                foreach (string schedID in lineIdList)
                {
                    nameQueryResponse.Append(schedID);
                    nameQueryResponse.Append(",");
                    
                    lineID = Convert.ToInt32(schedID);
                    if(!allowedLineIDMap.ContainsKey(lineID))
                    {
                        allowedLineIDMap.Add(lineID,0);
                    }
                }
                //Remove the last comma.
                nameQueryResponse.Remove(nameQueryResponse.Length - 1, 1);
                    
                string EQLUsername = requester.DatabaseUsername;
                string EQLPassword = requester.DatabasePassword;
				
				//
				// Get the Names and Types for the Model Schedule
				//

				// Obtain the definition of all schedule objects on the grid.
				string passthruString = "PASSTHRU 1 SQL_SELECT DATASOURCE BP1 BPRFIN APPNAME \"{0}\" DBNAME \"{1}\" SERVER \"{2}\" USER \"{3}\" PW \"{4}\" \n";
                passthruString = string.Format(passthruString, requester.ApplicationName, requester.DatabaseName, requester.DatabaseServer, EQLUsername, EQLPassword);

				// Query Specifies.
				passthruString += "PASSTHRUBEGIN ";
				passthruString += string.Format("SELECT l.mem_name, l.mem_type, f.mem_id, f.bin_image FROM {0}.formula_source f, {1}.line l where f.mem_id = l.mem_id and l.formula_type in ('F', 'T') and f.mem_id in ({2}) order by f.mem_id, f.page_no \n", requester.DatabaseName, requester.DatabaseName, nameQueryResponse.ToString());
                passthruString += "PASSTHRUEND  ";

				// Gets the formulas response from the server.
                string response = (string)requester.SendNativeRequest(passthruString);

				// Populate the idToFormulaMap.
				idToFormulaMap = ParseMPCFormulaResponseString(response);

                if (idToFormulaMap.Count > 0)
                {
                    // Convert the formula to spreadsheet format
                    ConvertMPCFormulasToExcel(idToFormulaMap,
                              cellSet.Axes[scheduleAxisNum].Set.Hierarchies[scheduleHierarchyNum].UniqueName.Trim(MemberEscapeChars));

                    nameToIdMap = new Dictionary<string, int>();
                    foreach (FormulaInfo finfo in idToFormulaMap.Values)
                    {
                        // Add throws if two schedule lines share a mem_name, because names are
                        // used as lookup keys.
                        nameToIdMap.Add(finfo.MemName, finfo.MemID);
                    }

                    // Create query to get schedule IDs for member names refered in formulas
                    StringBuilder nameQuery = new StringBuilder();

                    foreach (FormulaInfo info in idToFormulaMap.Values)
                    {
                        string[] tokens = info.MemReferences;
                        if (tokens != null)
                        {
                            for (int j = 0; j < tokens.Length; j++)
                            {
                                string memberName = tokens[j];

                                // If no "].[" then it is a raw name
                                if ((memberName.IndexOf("].[") < 0) && !nameToIdMap.ContainsKey(memberName))
                                {
                                    if (nameQuery.Length != 0)
                                    {
                                        nameQuery.Append(",");
                                    }
                                    // Single quotes are doubled so that the name can sit inside a
                                    // SQL string literal.
                                    nameQuery.Append("'" + memberName.Replace("'", "''") + "'");
                                }
                            }
                        }
                    }

                    if (nameQuery.ToString().Trim().Length != 0)
                    {
                        // Make a request for schedule IDs to the MPC server.
                        passthruString = "PASSTHRU 1 SQL_SELECT DATASOURCE BP1 BPRFIN APPNAME \"{0}\" DBNAME \"{1}\" SERVER \"{2}\" USER \"{3}\" PW \"{4}\" \n";
                        passthruString = string.Format(passthruString, requester.ApplicationName, requester.DatabaseName, requester.DatabaseServer, EQLUsername, EQLPassword);

                        // Query Specifies.
                        passthruString += "PASSTHRUBEGIN ";
                        passthruString += string.Format("SELECT mem_id, mem_name, mem_type FROM {0}.line where  mem_name in ({1}) \n", requester.DatabaseName, nameQuery.ToString());
                        passthruString += "PASSTHRUEND  ";


                        // Gets the formulas response from the server.
                        response = (string)requester.SendNativeRequest(passthruString);
                        //Populate the idToFormulaMap with schedule names and IDs
                        ParseMPCNameResponseString(response, idToFormulaMap, nameToIdMap, allowedLineIDMap);
                    }
                }
			}
            	
			int rows       = cellSet.Axes[0].Set.Tuples.Count;
			int columns    = cellSet.Axes[1].Set.Tuples.Count;
		    // The formulas array is laid out column-major by axis 0: the cell for axis-0 tuple c
		    // and axis-1 tuple r sits at index r * rows + c, where rows is the axis-0 tuple count.
		    // With 3 axis-0 tuples, axis-0 tuple 2 and axis-1 tuple 1 land at index 1 * 3 + 2 = 5.
		    string[] formulas = new string[rows * columns];

			// Axis 1 is handled first and axis 0 second, into the same array. Where both axes
			// yield a formula for one cell, the axis-0 formula written later replaces the axis-1
			// one.
			if ((scheduleAxisNum == 1) && (idToFormulaMap != null) && (idToFormulaMap.Count > 0))
			{
			    GenerateDatabaseFormulasForScheduleDimension(
					cellSet, 
					scheduleAxisNum, 
					scheduleHierarchyNum, 
					ref formulas, 
					parentToChildren, 
					scheduleMapKeyToTuple, 
					idToFormulaMap, 
					nameToIdMap, 
					rowMapKeyToTuple,
                    rowOffset,
                    colOffset);
			}
			else
			{
			    // When the schedule dimension is not on axis 1, or no schedule formulas were
			    // found, axis 1 still gets the plain parent-equals-sum-of-children formulas.
			    GenerateDatabaseFormulas(cellSet, 1, ref formulas, rowMapKeyToTuple, parentToChildren, rowOffset, colOffset);
			}

			if (scheduleAxisNum == 0 && (idToFormulaMap != null) && (idToFormulaMap.Count > 0))
			{
				GenerateDatabaseFormulasForScheduleDimension(
					cellSet,
					scheduleAxisNum, 
					scheduleHierarchyNum, 
					ref formulas, 
					parentToChildren, 
					scheduleMapKeyToTuple, 
					idToFormulaMap,
					nameToIdMap, 
					columnMapKeyToTuple,
                    rowOffset,
                    colOffset);
			}
			else
			{
			    GenerateDatabaseFormulas(cellSet, 0, ref formulas, columnMapKeyToTuple, parentToChildren, rowOffset, colOffset);
			}

			return(formulas);
		}

		/// <summary>
		/// The MMS returns the spreadsheet model formulas in an unparsable format. This method 
		/// does the parsing of the format and creates a mapping of the id to the description
		/// of spreadsheet formulas.
		/// </summary>
		/// <param name="response">MMS response containing the formulas.</param>
		/// <returns>A map of schedule IDs to the formulas</returns>
		private Dictionary<int, FormulaInfo> ParseMPCFormulaResponseString(string response)
		{
			if ((response == null) || (response.Length == 0))
			{
				throw new ArgumentNullException("response"); 
			}

			StringReader responseReader = new StringReader(response);

			// Search for the beginning of the passthru data.
			string line = responseReader.ReadLine();
			while ((line != null) && (string.Compare(line, "PASSTHRUBEGIN", StringComparison.InvariantCultureIgnoreCase) != 0))
			{
				if (line.IndexOf("EQL ERROR") > -1)
				{
					throw new InvalidOperationException(response);
				}
				line = responseReader.ReadLine();
			}

			if (line == null)
			{
				throw new InvalidOperationException(response);
			}

			string formulaString           = string.Empty;
			string lineType                = string.Empty;
			string prevLineType            = string.Empty;
			int    lineId                  = -1;
			int    prevLineId              = -1;
			string lineName                = string.Empty;
			string prevLineName            = string.Empty; 

			// Read the first line which should have mem type.
			line = responseReader.ReadLine();
		    Dictionary<int, FormulaInfo> formulaMap = new Dictionary<int, FormulaInfo>();
	        // Each record arrives as name, type, id and formula, in that order, with fields split
	        // by the "_|_" separator. Parsing therefore starts in the MemName state and cycles
	        // back to it after each formula field.
	        LineParseStates state = LineParseStates.MemName;
			while ((line != null) && (line.IndexOf("PASSTHRUEND") == -1))
			{
				while (line.Length > 0)
				{
					int eofPos = line.IndexOf(EQLResponseSeparator);
					switch (state)
					{
						case LineParseStates.MemName: // Unused column = ACCOUNTG99999
							prevLineName = lineName;
							lineName = line.Substring(0, eofPos);
							state = LineParseStates.MemType;
							break;
						case LineParseStates.MemType: // The Schedule Type
							prevLineType = lineType;
							lineType = line.Substring(0, eofPos);
							state = LineParseStates.MemID;
							break;
						case LineParseStates.MemID: // The Schedule ID.
							lineId = Convert.ToInt32(line.Substring(0, eofPos));
							// Rows are ordered by mem_id and page_no, so the formula text for one
							// id spans consecutive records. A record is only closed off when a
							// different id appears, and the name and type saved with it are the
							// previous ones.
							if ((prevLineId != -1) && (lineId != prevLineId))
							{
								FormulaInfo info = new FormulaInfo();
								info.MemID = prevLineId;
								info.MemType = prevLineType;
								info.MemName = prevLineName;
								info.OriginalFormula = formulaString;
								formulaMap.Add(prevLineId, info);
								formulaString = string.Empty;
							}
							prevLineId = lineId;
							state = LineParseStates.Formula;
							break;
						case LineParseStates.Formula:
							// A formula field with no separator on this line runs on to the next
							// line, so the line break is kept with "\r\n" and the state stays at
							// Formula.
							if (eofPos == -1)
							{
								formulaString = formulaString + line + "\r\n";
							}
							else
							{
								formulaString = formulaString + line.Substring(0, eofPos);
								state = LineParseStates.MemName;
							}
							break;
						case LineParseStates.Undefined:
						default:
							break;
					}

					if (eofPos == -1)
					{
						line = string.Empty;
					}
					else
					{
						line = line.Substring(eofPos + EQLResponseSeparator.Length);
					}
				}
				line = responseReader.ReadLine();
			}

			// The last id never meets a following id, so it is flushed here using the current name
			// and type. An empty result set adds nothing and returns an empty map.
			if (prevLineId != -1)
			{
				FormulaInfo info = new FormulaInfo();
				info.MemID = prevLineId;
				info.OriginalFormula = formulaString;
				info.MemType = lineType;
				info.MemName = lineName;
				formulaMap.Add(prevLineId, info);
			}

			return (formulaMap);
		}

		/// <summary>
		/// Parses response obtained from doing a schedule ID lookup on the MPC server.
		/// </summary>
		/// <param name="response">Response from the server.</param>
		/// <param name="formulaMap">Map of schedule IDs to Schedule formula object, this
		/// map will be populated with informamtion about the Schedule line names, types and
		/// IDs.</param>
		/// <param name="nameMap">Map of schedule names to schedule ID. This mapping will 
		/// be populated by the method.</param>
        /// <param name="allowedLineIDMap">Map of allowedLineIDs</param>
		private void ParseMPCNameResponseString(string response, Dictionary<int, FormulaInfo> formulaMap, Dictionary<string, int> nameMap, Dictionary<int, int> allowedLineIDMap)
		{
			if ((response == null) || (response.Length == 0))
			{
				throw new ArgumentNullException("response"); 
			}

			StringReader responseReader = new StringReader(response);

			// Search for the beginning of the passthru data.
			string line = responseReader.ReadLine();
			while ((line != null) && (string.Compare(line, "PASSTHRUBEGIN", StringComparison.InvariantCultureIgnoreCase) != 0))
			{
				if (line.IndexOf("EQL ERROR") > -1)
				{
					throw new InvalidOperationException(response);
				}
				line = responseReader.ReadLine();
			}

			if (line == null)
			{
				throw new InvalidOperationException(response);
			}

			int lineId                 = -1;
			string lineName            = string.Empty;

			// Read the first line which should have mem type.
			line = responseReader.ReadLine();
			// The name lookup returns mem_id, mem_name and mem_type in that order, so this parser
			// starts at MemID, unlike the formula parser.
			LineParseStates state      = LineParseStates.MemID;
			while ((line != null) && (line.IndexOf("PASSTHRUEND") == -1))
			{
				while (line.Length > 0)
				{
					int eofPos = line.IndexOf(EQLResponseSeparator);
					switch (state)
					{
						case LineParseStates.MemID: // The Schedule ID.
							lineId = Convert.ToInt32(line.Substring(0, eofPos));
							state = LineParseStates.MemName;
							break;
						case LineParseStates.MemName: // The Schedule Name
							lineName = line.Substring(0, eofPos);
							state = LineParseStates.MemType;
							break;
						case LineParseStates.MemType:  // The schedule type.
	                        //If the lineID isn't in the allowedLineIDs, we don't need to add it.
	                        if (allowedLineIDMap.ContainsKey(lineId))
	                        {
	                            FormulaInfo info = new FormulaInfo();
	                            info.MemName = lineName;
	                            info.MemID = lineId;
	                            info.MemType = line.Substring(0, eofPos);

	                            // The entry added here has no formula, so a reference to it is
	                            // later resolved to a cell position and not expanded into a
	                            // formula.
	                            formulaMap.Add(lineId, info);
	                            nameMap.Add(lineName, lineId);
	                        }
							state = LineParseStates.MemID;
							break;
						case LineParseStates.Undefined:
						default:
							break;
					}

					if (eofPos == -1)
					{
						line = string.Empty;
					}
					else
					{
						line = line.Substring(eofPos + EQLResponseSeparator.Length);
					}
				}
				line = responseReader.ReadLine();
			}
		}

		/// <summary>
		/// This method takes the converted formula and applies Spreadsheet specific transformations to them.
		/// </summary>
		private bool ConvertMPCFormulasToExcel(Dictionary<int, FormulaInfo> formulaMap,
												string scheduleDimName)
		{
            Expression expression = new Expression();
            expression.CurrentDimension = scheduleDimName;
			bool foundNonStandardFormula = false;
			string scheduleReferenceHeader = "[" + scheduleDimName + "].";
			
			foreach (FormulaInfo info in formulaMap.Values)
			{
                string[] references = null;
                try
                {
                    expression.CurrentMember = info.MemID.ToString();

                    // The schedule id is set as the current member before the formula is parsed in
                    // MPC syntax, so that self-references can be resolved during conversion.
                    expression.LoadExpression(info.OriginalFormula, Expression.SyntaxTypes.MPC);
                    bool convertFormula = false;
                    string convertedFormula = expression.OutputExpression
                        (Expression.SyntaxTypes.Excel, true,
                         out convertFormula, Expression.SubstitutionModes.MemberReferences, ref references);
                    info.ConvertedFormula = convertedFormula;

                    if (references != null)
                    {
                        for (int i = 0; i < references.Length; i++)
                        {
                            // Trim to get the raw name.
                            references[i] = references[i].Replace(scheduleReferenceHeader, string.Empty).Trim(MemberEscapeChars);
                        }
                    }
                    info.MemReferences = references;

                    // Decide if we have a case where the formulas contain modifications outside the syntax
                    // of the mpc parser.
                    if (convertFormula)
                    {
                        foundNonStandardFormula = true;
                    }
                }
                catch (Exception)
                {
                    // A formula that fails to convert is not removed from the map. Only the return
                    // flag records that it failed, and its converted formula keeps whatever was
                    // set before the failure.
                    foundNonStandardFormula = true;
                }
			}

			return (foundNonStandardFormula);
		}

        private void GenerateDatabaseFormulas(Microsoft.AnalysisServices.AdomdClient.CellSet cellset,
			int axis, 
			ref string[] formulas, 
			Hashtable mapMembersToTuple, 
			Hashtable parentToChildren,
            int rowOffset,
            int colOffset)
		{
		    int numTuples = cellset.Axes[axis].Set.Tuples.Count;
			int numDimInHier = cellset.Axes[axis].Set.Hierarchies.Count;

			int rows = cellset.Axes[0].Set.Tuples.Count;

			int otherAxis = (axis == 0) ? 1 : 0;

		    for (int tupleCtr = 0; tupleCtr < numTuples; tupleCtr++)
			{
				bool done = false;
				for (int dimCtr = 0; dimCtr < numDimInHier && !done; dimCtr++)
				{
					string[]  childStrings = null;
					string memberMagnitudes = string.Empty;

					string parent = cellset.Axes[axis].Set.Tuples[tupleCtr].Members[dimCtr].UniqueName;
					ArrayList children = null;
					if (parentToChildren.Contains(parent))
					{
						children = (ArrayList)(parentToChildren[parent]);
					}
					if ((children != null) && (children.Count > 0))
					{
						childStrings = new string[children.Count];

						for (int i = 0; i < children.Count; i++)
						{
							childStrings[i] = (string)children[i];
						}
					}

					bool validChildStrings = false;
					int[] childTupleCoordinateArray = null;
					char[] childTupleMultiplierArray = null;

					if (childStrings != null)
					{
						validChildStrings = true;
						StringBuilder prefix = new StringBuilder();
						StringBuilder suffix = new StringBuilder();

						for (int i = 0; i < dimCtr; i++)
						{
							prefix.Append(cellset.Axes[axis].Set.Tuples[tupleCtr].Members[i].UniqueName);
						}

						for (int i = dimCtr + 1; i < numDimInHier; i++)
						{
							suffix.Append(cellset.Axes[axis].Set.Tuples[tupleCtr].Members[i].UniqueName);
						}

						string prefixString = prefix.ToString();
						string suffixString = suffix.ToString();

						childTupleCoordinateArray = new int[childStrings.Length];

						childTupleMultiplierArray = new char[childStrings.Length];
						
						for (int i = 0; i < childStrings.Length; i++)
						{
							string mapKey = prefixString + childStrings[i] + suffixString;

							if (mapMembersToTuple.Contains(mapKey) )
							{
								childTupleCoordinateArray[i] = (int)mapMembersToTuple[mapKey];
								childTupleMultiplierArray[i] = '+';

								// memberMagnitudes is never assigned in this method, so this test
								// is always true. Each found child's UNARY_OPERATOR, when present,
								// replaces the default '+'.
								if (memberMagnitudes == string.Empty)
								{
									Microsoft.AnalysisServices.AdomdClient.MemberProperty magnitudeProperty = 
										cellset.Axes[axis].Set.Tuples[childTupleCoordinateArray[i]].Members[dimCtr].MemberProperties.Find("UNARY_OPERATOR");

									if (magnitudeProperty != null && magnitudeProperty.Value != null)
									{
										childTupleMultiplierArray[i] = magnitudeProperty.Value.ToString()[0];
									}
								}
							}
							else
							{
								validChildStrings = false;
								break;

							}
						}
					}

					if (validChildStrings)
					{
						bool allOperatorsAreSkip = true;
						for (int i = 0; i < childTupleMultiplierArray.Length; i++)
						{
							// '~' marks a child that is skipped. If every child is skipped, no
							// formula is produced at all, rather than a bare "=".
							if (childTupleMultiplierArray[i] != '~')
							{
								allOperatorsAreSkip = false;
								break;
							}
						}

						if (allOperatorsAreSkip)
						{
							validChildStrings = false;
						}
					}

					if (validChildStrings || 
						memberMagnitudes != string.Empty && childStrings == null)
					{
						string formula = string.Empty;

						int numOtherTuples = cellset.Axes[otherAxis].Set.Tuples.Count;

						for (int tupleCtr1 = 0; tupleCtr1 < numOtherTuples; tupleCtr1++)
						{
                            formula = "=";
                            
							for (int i = 0; i < childTupleCoordinateArray.Length; i++)
							{
								if (childTupleMultiplierArray[i] != '~')
								{
								    // A leading '+' is left out so that formulas read as =A1+B1
								    // and not =+A1+B1.
								    if (i > 0 || childTupleMultiplierArray[i] != '+')
								    {
									    formula += childTupleMultiplierArray[i];
								    }
									if (axis == 0)
									{
										formula +=  GetCellName(tupleCtr1 + rowOffset, childTupleCoordinateArray[i] + colOffset);
									}
									else
									{
										formula += GetCellName(childTupleCoordinateArray[i] + rowOffset, tupleCtr1 + colOffset);
									}
								}
							}

							if (axis == 0)
							{
								formulas[tupleCtr1 * rows + tupleCtr] = formula;
							}
							else
							{
								formulas[tupleCtr * rows + tupleCtr1] = formula;
							}
							// done stops the scan of later hierarchies in this tuple once one
							// hierarchy has produced formulas, so the outer hierarchy with
							// children takes precedence.
							done = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Generates the spreadsheet specific formulas.
		/// </summary>
		/// <param name="cellset">The data.</param>
		/// <param name="scheduleAxisNum"> The axis which has the schedule members.</param>
		/// <param name="scheduleHierarchyNum"> The hierarchy number which has the schedule 
		/// dimension as member.</param>
		/// <param name="formulas"> The result list of formulas; the caller
		/// of this method must instantiate it or a NullReferenceException
		/// will be thrown</param>
		/// <param name="parentToChildren"> The mapping that contain the parent
		/// and all its children in the model.</param>
		/// <param name="mapMembersToTuple"> The mapping of all the members and
		/// the tuple number which contains them for the schedule aggregation
		/// detection.</param>
		/// <param name="scheduleMapKeyToTuple"> The mapping of all the schedule
		/// IDs and the Tuple number which contains them. </param>
		/// <param name="formulaMap"> The mapping of the schedule IDs and their
		/// formulas.</param>
		/// <param name="scheduleNameMapToId"> The mapping of the schedule
		/// names and their IDs. </param>
        /// <param name="rowOffset"> The row offset </param>
        /// <param name="colOffset"> The col offset </param>
		private void GenerateDatabaseFormulasForScheduleDimension(Microsoft.AnalysisServices.AdomdClient.CellSet cellset,
			int scheduleAxisNum, 
			int scheduleHierarchyNum, 
			ref string[] formulas, 
			Hashtable parentToChildren,
			Hashtable scheduleMapKeyToTuple,
			Dictionary<int, FormulaInfo> formulaMap,
			Dictionary<string, int> scheduleNameMapToId,
			Hashtable mapMembersToTuple,
            int rowOffset,
            int colOffset)
		{
			int numTuples = cellset.Axes[scheduleAxisNum].Set.Tuples.Count;
			int numDimInHier = cellset.Axes[scheduleAxisNum].Set.Hierarchies.Count;
			int rows = cellset.Axes[0].Set.Tuples.Count;
			int otherAxis = (scheduleAxisNum == 0) ? 1 : 0;

			string scheduleRefs = string.Empty;
			bool done = false;

			for (int tupleCtr = 0; tupleCtr < numTuples; tupleCtr++)
			{
				done = false;
				scheduleRefs = string.Empty;

				#region Lookup Spreadsheet formulas for the combination of Dimensions in the schedule cell location
				for (int dimCtr = 0; dimCtr < numDimInHier && !done; dimCtr++)
				{
					string[] childStrings = null;

					// If the current hierarchy/dimension  is the schedule dimension, then
					// figure out if the schedule has a formula.  If the schedule has
					// a formula then we need to check to see if there is aggregation
					// for the grid (i.e. the children of the current schedule).
					if (dimCtr == scheduleHierarchyNum)
					{
						string scheduleUniqueName = cellset.Axes[scheduleAxisNum].Set.Tuples[tupleCtr].Members[dimCtr].UniqueName;
						int rbracketIndex = scheduleUniqueName.LastIndexOf("]");
						int periodIndex = scheduleUniqueName.LastIndexOf(".");
						string idString = scheduleUniqueName.Substring(periodIndex + 1,
							rbracketIndex - periodIndex - 1);
						int id = Convert.ToInt32(idString);
						// The member id is the text between the last '.' and the last ']' of the
						// unique name. For example, "[Sched].[42]" yields 42.
						if (formulaMap.ContainsKey(id))
						{
							// The formula could have a reference to an object on an
							// external dimension.
							FormulaInfo spred =  formulaMap[id];
							String[] tokens = spred.MemReferences;
							scheduleRefs = spred.ConvertedFormula;

							if (tokens != null && tokens.Length > 0)
							{
								childStrings = new string[tokens.Length];

								for (int i = 0; i < tokens.Length; i++)
								{
									string reference = tokens[i];
									if(scheduleNameMapToId.ContainsKey(reference))
									{
										childStrings[i] = scheduleNameMapToId[reference].ToString();
									}
									else
									{
										// If we are here it means that some object on the external
										// dimension was not contained in the line table. This could
										// be due to the fact that it is a non-existant object, or
										// it could be an unconverted/non-converted formula source.
										scheduleRefs = string.Empty;
										childStrings = null;
										break;
									}
								}
							}
						}
					}
					else
					{
						// Before just doing the calculation, check to see that the current
						// schedule member has any children on the grid using the parentToChildren
						// mapping.
						string parent = cellset.Axes[scheduleAxisNum].Set.Tuples[tupleCtr].Members[dimCtr].UniqueName;
						ArrayList children = null;
						if (parentToChildren.Contains(parent))
						{
							children = (ArrayList)(parentToChildren[parent]);
						}
						if ((children != null) && (children.Count > 0))
						{
							childStrings = new string[children.Count];

							for (int i = 0; i < children.Count; i++)
							{
								childStrings[i] = (string)children[i];
							}
						}
					}

					bool validChildStrings = false;
					int[] childTupleCoordinateArray = null;
					char[] childTupleMultiplierArray = null;
					if (childStrings != null)
					{
						validChildStrings = true;
						StringBuilder prefix = new StringBuilder();
						StringBuilder suffix = new StringBuilder();

						for (int i = 0; i < dimCtr; i++)
						{
							prefix.Append(cellset.Axes[scheduleAxisNum].Set.Tuples[tupleCtr].Members[i].UniqueName);
						}
						for (int i = dimCtr + 1; i < numDimInHier; i++)
						{
							suffix.Append(cellset.Axes[scheduleAxisNum].Set.Tuples[tupleCtr].Members[i].UniqueName);
						}

						string prefixString = prefix.ToString();
						string suffixString = suffix.ToString();

						childTupleCoordinateArray = new int[childStrings.Length];

						childTupleMultiplierArray = new char[childStrings.Length];
						for (int i = 0; i < childStrings.Length; i++)
						{
							string mapKey = prefixString + childStrings[i] + suffixString;

							if (dimCtr == scheduleHierarchyNum)
							{
								// The child could correspond to a schedule ID without
								// having a schedule on the grid. The contents of the
								// schedule must be placed in the cell
								if (scheduleMapKeyToTuple.Contains(mapKey) )
								{
									// The lookup key uses the schedule id in place of the full
									// member name, so children are matched by id through
									// scheduleMapKeyToTuple.
									childTupleCoordinateArray[i] = (int)scheduleMapKeyToTuple[mapKey];
									childTupleMultiplierArray[i] = '+';
								}
								else
								{
									validChildStrings = false;
									break;
								}
							}
							else
							{
								if (mapMembersToTuple.Contains(mapKey) )
								{
									childTupleCoordinateArray[i] = (int)mapMembersToTuple[mapKey];
									childTupleMultiplierArray[i] = '+';
								}
								else
								{
									validChildStrings = false;
									break;
								}
							}
						}
					}
					if (validChildStrings)
					{
						bool allOperatorsAreSkip = true;
						for (int i = 0; i < childTupleMultiplierArray.Length; i++)
						{
							if (childTupleMultiplierArray[i] != '~')
							{
								allOperatorsAreSkip = false;
								break;
							}
						}
						if (allOperatorsAreSkip)
						{
							validChildStrings = false;
						}
					}

					if (validChildStrings)
					{
						string formula = string.Empty;
						int tupleCount = cellset.Axes[otherAxis].Set.Tuples.Count;

						for (int tupleCtr1 = 0; tupleCtr1 < tupleCount; tupleCtr1++)
						{
						    formula = "=";
						    // With no database formula, the cell is a sum of its children on the
						    // grid, the same as for the other dimensions.
						    if (scheduleRefs == string.Empty)
						    {
                                for (int i = 0; i < childTupleCoordinateArray.Length; i++)
                                {
								    if (childTupleMultiplierArray[i] != '~')
								    {
								        if (i > 0 || childTupleMultiplierArray[i] != '+')
								        {
									        formula += childTupleMultiplierArray[i];
								        }
									    if (scheduleAxisNum == 0)
									    {
										    formula += GetCellName(tupleCtr1 + rowOffset, childTupleCoordinateArray[i] + colOffset);
									    }
									    else
									    {
										    formula += GetCellName(childTupleCoordinateArray[i] + rowOffset, tupleCtr1 + colOffset);
									    }
								    }
								}
							}
							else if (childStrings == null)
                            {
                                // A formula with no references is copied as is, because it has no
                                // placeholders to fill.
                                formula = scheduleRefs;
                            }
							else
							{
                                string[] param = new string[childTupleCoordinateArray.Length];
							    for (int i = 0; i < childTupleCoordinateArray.Length; i++)
							    {
									if (scheduleAxisNum == 0)
									{
										param[i] = GetCellName(tupleCtr1 + rowOffset, childTupleCoordinateArray[i] + colOffset);
                                    }
									else
									{
										param[i] = GetCellName(childTupleCoordinateArray[i] + rowOffset, tupleCtr1 + colOffset);
									}
								}
							    
								// The converted formula holds {0}, {1} and so on, in reference
								// order, and each placeholder is replaced with the cell name of
								// the matching referenced tuple.
								formula = string.Format(scheduleRefs, (object[]) param);
							}
							if (scheduleAxisNum == 0)
							{
								formulas[tupleCtr1 * rows + tupleCtr] = formula;
							}
							else
							{
								formulas[tupleCtr * rows + tupleCtr1] = formula;
							}
							done = true;
						}
					}
				}
				#endregion
			}
		}

        /// <summary>
        /// Method returns the range notation that spreadsheet products understand 
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
		private string GetCellName(int row, int col)
		{
			if (col > 256)
			{
				// Only two letters are ever produced. 256 is the last accepted column; 256 / 26 =
				// 9 and 256 % 26 = 22 give "IW".
				throw new ArgumentOutOfRangeException("col", col, "Column must be less than or equal to 256.");
			}
			// Columns are zero-based: 0 maps to A, 25 to Z and 26 to AA. For col 27, 27 % 26 = 1
			// gives 'B', and 27 / 26 = 1 plus 64 gives 'A', so the result is "AB".
			char thisChar = (char) ((col % 26) + 65);
			string result = thisChar.ToString();

			if (col >= 26)
			{
				result = ((char)((col / 26) + 64)).ToString() + result;
			}
			// Rows are zero-based as well, so row 0 becomes spreadsheet row 1.
			return result + (++row).ToString();
		}
        
		private void GetScheduleFomulas(Microsoft.AnalysisServices.AdomdClient.CellSet cellSet, int axisNum, int hierarchyNum)
		{
			var members = cellSet.Axes[axisNum].Set.Tuples[hierarchyNum].Members;
		}

		/// <summary>
		/// This method is used to read the cell set returned for the grid.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="cellSet">The cell set returned by the query.</param>
		/// <param name="columnMapKeyToTuple">The column member mapping to the tuple number.
		/// This mapping is created for the lookup while doing the calculations.</param>
		/// <param name="rowMapKeyToTuple">The row member mapping to tuple numbers.
		/// This map is also used to do the calculations.</param>
		/// <param name="parentToChildren">A mapping of all the parents and their childer in 
		/// the returned data</param>
		/// <param name="scheduleMapKeyToTuple">A mapping of all the schedules IDs and the 
		/// tuple numbers which contain them.</param>
		/// <param name="lineIdList">The ArrayList containing the schedule Ids. It is created
		/// when the schedule dimension is found on the grid.</param>
		/// <param name="scheduleAxisNum">Specifies if the schedule dimension is on the row or
		/// the column axis. The valid values for this parameter are 0 and 1.</param>
		/// <param name="scheduleHierarchyNum">Specifies the location of the schedule dimension hierarchy.</param>
		private void ParseCellSetXML(EQLRequester requester,
			Microsoft.AnalysisServices.AdomdClient.CellSet cellSet, 
			ref Hashtable columnMapKeyToTuple, 
			ref Hashtable rowMapKeyToTuple, 
			ref Hashtable parentToChildren, 
			ref Hashtable scheduleMapKeyToTuple, 
			ref ArrayList lineIdList, 
			ref int scheduleAxisNum,
			ref int scheduleHierarchyNum)
		{
			int numCols = cellSet.Axes[1].Set.Hierarchies.Count;
			int numRows = cellSet.Axes[0].Set.Hierarchies.Count;

			bool scheduleFound = false;

			// If deep changes have been made to the HFORM in UDMT it is possible that
			// the dimension or hierarchy that represents the Schedule dimension
			// is not actually named DIMENSION_SCHEDULE.  Therefore we need
			// to ask the MMS for the type of the dimension and not rely on the
			// name of the dimension / hierarchy.
			MDXDimensionCollection dimColl = requester.GetDimensions();
			for (int i = 0; i < numCols; i++)
			{
				string token = StripReferenceQuotes(cellSet.Axes[1].Set.Hierarchies[i].UniqueName);
				// Every hierarchy on the axis must be found in the dimension collection. A missing
				// one gives IndexOf -1 and the indexer fails.
				MDXDimension dim = (MDXDimension)dimColl[dimColl.IndexOf(token)];
				if (dim.DimensionType == MDXDimension.DimensionTypeEnum.Schedule) 
				{
					scheduleFound = true;
					// Axis 1 is searched before axis 0, and the first schedule-type hierarchy
					// found wins.
					scheduleAxisNum = 1;
					scheduleHierarchyNum = i;
					break;
				}
			}

			if (!scheduleFound)
			{
				for (int i = 0; i < numRows; i++)
				{
					string token = StripReferenceQuotes(cellSet.Axes[0].Set.Hierarchies[i].UniqueName);
					MDXDimension dim = (MDXDimension)dimColl[dimColl.IndexOf(token)];
					if (dim.DimensionType == MDXDimension.DimensionTypeEnum.Schedule)
					{
						scheduleFound = true;
						scheduleAxisNum = 0;
						scheduleHierarchyNum = i;
						break;
					}
				}
			}

			if (scheduleFound)
			{
				lineIdList = new ArrayList();
				scheduleMapKeyToTuple = new Hashtable();
			}
			
			Hashtable mapMembersToTuple = null;
			parentToChildren = new Hashtable();

		    for (int axisNum = 0; axisNum < 2; axisNum++)
		    {
		        int numTuples = cellSet.Axes[axisNum].Set.Tuples.Count;
		        int numDimInHier = cellSet.Axes[axisNum].Set.Hierarchies.Count;
		        int currentAxis = axisNum;

		        if (axisNum == 0)
		        {
		            columnMapKeyToTuple = new Hashtable();
		            mapMembersToTuple = columnMapKeyToTuple;
		        }
		        else
		        {
		            rowMapKeyToTuple = new Hashtable();
		            mapMembersToTuple = rowMapKeyToTuple;
		        }

		        for (int tupleNum = 0; tupleNum < numTuples; tupleNum++)
		        {
		            StringBuilder mapKey = new StringBuilder();
		            StringBuilder scheduleLookupKey = new StringBuilder();

		            string parent = string.Empty;
		            string currentMember = string.Empty;
		            string idString = string.Empty;

		            for (int hierNum = 0; hierNum < numDimInHier; hierNum++)
		            {
		                currentMember = cellSet.Axes[axisNum].Set.Tuples[tupleNum].Members[hierNum].UniqueName;
		                mapKey.Append(currentMember);
		                // scheduleAxisNum is -1 when no schedule is found, so this branch never
		                // runs and lineIdList can stay null.
		                if (currentAxis == scheduleAxisNum && hierNum == scheduleHierarchyNum)
		                {
		                    int rbracketIndex = currentMember.LastIndexOf("]");
		                    int periodIndex = currentMember.LastIndexOf(".");
		                    idString = currentMember.Substring(periodIndex + 1, rbracketIndex - periodIndex - 1);
		                    // A member id of -1 is left out of both the lookup key and the id
		                    // list. If it is the only member, the key is empty and the tuple gets
		                    // no schedule mapping.
		                    if (int.Parse(idString) != -1)
		                    {
		                        scheduleLookupKey.Append(idString);
		                        lineIdList.Add(idString);
		                    }
		                }
		                else
		                {
		                    scheduleLookupKey.Append(currentMember);
		                }
						
		                // If there is a parent then put it in the parentsToChildren structure.
		                if (cellSet.Axes[axisNum].Set.Tuples[tupleNum].Members[hierNum].MemberProperties["PARENT_UNIQUE_NAME"].Value != null)
		                {
		                    parent = cellSet.Axes[axisNum].Set.Tuples[tupleNum].Members[hierNum].MemberProperties["PARENT_UNIQUE_NAME"].Value.ToString();
		                    ArrayList children;
		                    if (parentToChildren.Contains(parent))
		                    {
		                        children = (ArrayList)(parentToChildren[parent]);
		                    }
		                    else
		                    {
		                        children = new ArrayList();
		                        parentToChildren.Add(parent, children);
		                    }
		                    if (!children.Contains(currentMember))
		                    {
		                        children.Add(currentMember);
		                    }
		                }
		            }

		            // Populate the column/row member key and tuple numbers mappping
		            mapMembersToTuple.Add(mapKey.ToString(), tupleNum);

		            // Also populate the schedule mapping
		            if (currentAxis == scheduleAxisNum && scheduleLookupKey.Length != 0 && !(scheduleMapKeyToTuple.Contains(scheduleLookupKey.ToString())))
		            {
		                //Several members on the schedule may have the same schedule ID, but there are not
		                //(in general) part of S&F calc.  We want to compute the schedule to the first
                        //tuple id where it is encountered.
		                scheduleMapKeyToTuple.Add(scheduleLookupKey.ToString(), tupleNum); 
                    }
		        }
		    }
		}


		/// <summary>
		/// Removes the quotes around a reference.
		/// </summary>
		/// <param name="token">The reference to remove the quotes from.</param>
		/// <returns>The reference without reference decorations.</returns>
		protected string StripReferenceQuotes(string token)
		{
			string newToken = token;
			// Only a leading '[' is checked, but one character is dropped from each end, so "[A]"
			// becomes "A".
			if ((token != null) && (token.Length > 1) && token[0] == '[')
			{
				newToken = token.Substring(1, token.Length - 2);
			}
			return(newToken);
		}

		/// <summary>
		/// This method is used by GetMetadata
		/// to return the requested schema dataset to its
		/// callers.
		/// </summary>
		/// <param name="schema">the schema requested</param>
		/// <param name="restrictions">optionally pass in query paramaters</param>
		/// <param name="requester">the requester to use</param>
		/// <returns>metadata dataset, or null for an unknown schema</returns>
		private DataSet GetMetaData(string schema, object[] restrictions, EQLRequester requester)
		{
			// Schema names are matched case-insensitively. An unknown schema returns null rather
			// than throwing.
			switch (schema.ToUpper())
			{
				case "DIMENSIONS":
					return GetDimensionsRowset(requester, restrictions);

				case "HIERARCHIES":
					return GetHierarchiesRowset(requester, restrictions);

				case "CUBES":
					return GetCubesRowset(requester, restrictions);

				case "LEVELS":
					return GetLevelsRowset(requester, restrictions);

				case "PROPERTIES":
					return GetPropertiesRowset(requester, restrictions);
			}
			return (null);
		}

		/// <summary>
		/// This method is used by GetMetadata
		/// to return the hierarchy dataset to its
		/// callers.  Restrictions are placed on the returned
		/// meta datatable depending on user specified values.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="restrictions">optionally pass in query paramaters</param>
		/// <returns>hierarchy metadata dataset</returns>
		private DataSet GetHierarchiesRowset(EQLRequester requester, object[] restrictions)
		{
			DataTable table            = CreateHierarchiesTable();
			string appName             = requester.ApplicationName;
			string dbName              = requester.DatabaseName;
			MDXHierarchyCollection col = requester.GetHierarchies();

			for (int i = 0; i < col.Count; i++)
			{
				MDXHierarchy hrch = col[i];

				// Fill the datatable's values.
				DataRow newRow = table.NewRow();
				newRow["CATALOG_NAME"] = appName;
				newRow["SCHEMA_NAME"] = dbName;
				// The cube name is reported as the database name, matching the cubes rowset.
				newRow["CUBE_NAME"] = dbName;
				newRow["DIMENSION_UNIQUE_NAME"] = string.Format("[{0}]", hrch.ParentDimension.UniqueName);
				newRow["HIERARCHY_NAME"] = hrch.Name;
				newRow["HIERARCHY_UNIQUE_NAME"] = string.Format("[{0}]", hrch.UniqueName);
				newRow["HIERARCHY_GUID"] = "hierarchy";
				newRow["HIERARCHY_CAPTION"] = hrch.Caption;
				newRow["DIMENSION_TYPE"] = hrch.ParentDimension.DimensionType;

				// If the dimension has a default member then use it
                //OLAP Dimensions don't use NULL for all dimensions, so
                //  get the list and use it.
				if (string.IsNullOrEmpty(hrch.DefaultMember))
				{
				    // With no default member set, one is fetched from the server for each
				    // hierarchy.
				    newRow["DEFAULT_MEMBER"] = string.Format("[{0}]", requester.GetDefaultMember(hrch.ParentDimension, hrch).UniqueName);
				}
				else
				{
				    newRow["DEFAULT_MEMBER"] = string.Format("[{0}]", hrch.DefaultMember);

				}

				newRow["DESCRIPTION"] = hrch.Description;
				newRow["IS_VIRTUAL"] = false;
				newRow["IS_READWRITE"] = false;
				newRow["DIMENSION_IS_VISIBLE"] = true;
				newRow["DIMENSION_IS_SHARED"] = false;

				if (HierarchyRowPassesRestrictions(newRow, restrictions))
				{
					table.Rows.Add(newRow);
				}
			}

			DataSet  dataset = new DataSet();
			dataset.Tables.Add(table);
			return dataset;
		}

		/// <summary>
		/// This method is used by GetMetadata
		/// to return the dimension dataset to its
		/// callers.  Restrictions are placed on the returned
		/// meta datatable depending on user specified values.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="restrictions">optionally pass in query paramaters</param>
		/// <returns>dimension metadata dataset</returns>
		private DataSet GetDimensionsRowset(EQLRequester requester, object[] restrictions)
		{
			DataTable table            = CreateDimensionsTable();
			string appName             = requester.ApplicationName;
			string dbName              = requester.DatabaseName;
			MDXDimensionCollection col = requester.GetDimensions();

			for (int i = 0; i < col.Count; i++)
			{
				MDXDimension dim = col[i];

				// Fill the datatable's values.
				DataRow newRow = table.NewRow();
				newRow["CATALOG_NAME"] = appName;
				newRow["SCHEMA_NAME"] = dbName;
				newRow["CUBE_NAME"] = dbName;
				newRow["DIMENSION_NAME"] = dim.Name;
				newRow["DIMENSION_CAPTION"] = dim.Caption;
				newRow["DIMENSION_UNIQUE_NAME"] =  string.Format("[{0}]", dim.UniqueName);
				newRow["DIMENSION_TYPE"] = dim.DimensionType;
				newRow["IS_READWRITE"] = dim.WriteEnabled;
				newRow["IS_VIRTUAL"] = false;
				newRow["DIMENSION_IS_VISIBLE"] = true;

				// New for SQLServerAnalysisService
				if (dim.Hierarchies.Count > 0)
				{
					newRow["DEFAULT_HIERARCHY"] = string.Format("[{0}]", dim.Hierarchies[0].UniqueName);
				}




				// Current restrictions are CATALOG_NAME, SCHEMA_NAME
				// CUBE_NAME, DIMENSION_NAME, DIMENSION_UNIQUE_NAME.
				bool passes = true;
				string passingValue = string.Empty;
				if (restrictions != null)
				{
					// When restrictions are given the array must hold at least five entries,
					// because each index is read without a length check. A null entry means no
					// filter.
					if (restrictions[(int)dimensionRestriction.CatalogName] != null)
					{
						passingValue = restrictions[(int)dimensionRestriction.CatalogName].ToString();
						if (string.Compare(passingValue, newRow["CATALOG_NAME"].ToString(), StringComparison.CurrentCultureIgnoreCase) != 0)
						{
							passes = false;
						}
					}
					if (passes && restrictions[(int)dimensionRestriction.SchemaName] != null)
					{
						passingValue = restrictions[(int)dimensionRestriction.SchemaName].ToString();
						if (string.Compare(passingValue, newRow["SCHEMA_NAME"].ToString(), StringComparison.CurrentCultureIgnoreCase) != 0)
						{
							passes = false;
						}
					}
					if (passes && restrictions[(int)dimensionRestriction.CubeName] != null)
					{
						passingValue = restrictions[(int)dimensionRestriction.CubeName].ToString();
						if (string.Compare(passingValue, newRow["CUBE_NAME"].ToString(), StringComparison.CurrentCultureIgnoreCase) != 0)
						{
							passes = false;
						}
					}
					if (passes && restrictions[(int)dimensionRestriction.DimensionName] != null)
					{
						passingValue = restrictions[(int)dimensionRestriction.DimensionName].ToString();
						if (string.Compare(passingValue, newRow["DIMENSION_NAME"].ToString(), StringComparison.CurrentCultureIgnoreCase) != 0)
						{
							passes = false;
						}
					}
					if (passes && restrictions[(int)dimensionRestriction.DimensionUniqueName] != null)
					{
						passingValue = restrictions[(int)dimensionRestriction.DimensionUniqueName].ToString();
						if (string.Compare(passingValue, newRow["DIMENSION_UNIQUE_NAME"].ToString(), StringComparison.CurrentCultureIgnoreCase) != 0)
						{
							passes = false;
						}
					}
				}

				if (passes)
				{
					table.Rows.Add(newRow);
				}
			}

			DataSet dataset = new DataSet();
			dataset.Tables.Add(table);
			return dataset;
		}

		/// <summary>
		/// This method is used by GetMetadata
		/// to return the cube dataset to its
		/// callers.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="restrictions">optionally pass in query paramaters</param>
		/// <returns>cube metadata dataset</returns>
        private DataSet GetCubesRowset(EQLRequester requester, object[] restrictions)
        {
            DataTable table = CreateCubesTable();
            DataRow newRow = table.NewRow();

            newRow.BeginEdit();

            newRow["CATALOG_NAME"] = requester.ApplicationName;
            newRow["SCHEMA_NAME"] = requester.DatabaseName;
            newRow["CUBE_NAME"] = requester.DatabaseName;
            newRow["LAST_SCHEMA_UPDATE"] = requester.GetLastSchemaUpdateTime();
            // The data update time is always the current UTC time, not a stored value.
            newRow["LAST_DATA_UPDATE"] = DateTime.UtcNow;

            newRow.EndEdit();
            table.Rows.Add(newRow);

            DataSet dataset = new DataSet();
            dataset.Tables.Add(table);
            return dataset;
        }

		/// <summary>
		/// This method is used by GetMetadata
		/// to return the level dataset to its
		/// callers.  Restrictions are placed on the returned
		/// meta datatable depending on user specified values.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="restrictions">optionally pass in query paramaters</param>
		/// <returns>level metadata dataset</returns>
		private DataSet GetLevelsRowset(EQLRequester requester, object[] restrictions)
		{
			DataTable table                 = CreateLevelsTable();
			string appName                  = requester.ApplicationName;
			string dbName                   = requester.DatabaseName;
			char[] charSet                  = new char[]{'[',']'};

			string hierarchyUName           = string.Empty;
			if ((restrictions != null) && (restrictions.Length > (int)hierarchyRestriction.HierarchyName) && 
				(restrictions[(int)hierarchyRestriction.HierarchyName] != null) && 
				(!string.IsNullOrEmpty(restrictions[(int)hierarchyRestriction.HierarchyName].ToString())))
			{
				hierarchyUName = restrictions[(int)hierarchyRestriction.HierarchyName].ToString().Trim(charSet);
			}

			string dimensionUName            = string.Empty;
			if ((restrictions != null) && (restrictions.Length > (int)hierarchyRestriction.DimensionUniqueName) && 
				(restrictions[(int)hierarchyRestriction.DimensionUniqueName] != null) && 
				(!string.IsNullOrEmpty(restrictions[(int)hierarchyRestriction.DimensionUniqueName].ToString())))
			{
				dimensionUName = restrictions[(int)hierarchyRestriction.DimensionUniqueName].ToString().Trim(charSet);
			}

			MDXHierarchyCollection col = requester.GetHierarchies();

			for (int i = 0; i < col.Count; i++)
			{
				MDXHierarchy hrch = col[i];

				// The hierarchy restriction slot is compared with the unique name here, not with
				// HIERARCHY_NAME.
				if ((hierarchyUName != string.Empty) && string.Compare(hierarchyUName, hrch.UniqueName, StringComparison.CurrentCultureIgnoreCase) != 0)
					continue;

				if ((dimensionUName != string.Empty) && string.Compare(dimensionUName, hrch.ParentDimension.UniqueName, StringComparison.CurrentCultureIgnoreCase) != 0)
					continue;

				MDXLevelCollection lvls = hrch.Levels;

				for (int j = 0; j < lvls.Count; j++)
				{
					MDXLevel lvl = lvls[j];

					// Fill the datatable's values.
					DataRow newRow = table.NewRow();
					newRow["CATALOG_NAME"] = appName;
					newRow["SCHEMA_NAME"] = dbName;
					newRow["CUBE_NAME"] = dbName;
					newRow["DIMENSION_UNIQUE_NAME"] = string.Format("[{0}]", lvl.ParentHierarchy.ParentDimension.UniqueName);
					newRow["HIERARCHY_UNIQUE_NAME"] = string.Format("[{0}]", lvl.ParentHierarchy.UniqueName);
					newRow["LEVEL_NAME"] = lvl.Name;
					newRow["LEVEL_UNIQUE_NAME"] =  string.Format("[{0}]", lvl.UniqueName);
					newRow["LEVEL_CAPTION"] = lvl.Name;
					newRow["LEVEL_NUMBER"] = lvl.LevelNumber;
					newRow["LEVEL_TYPE"] = 0;

					table.Rows.Add(newRow);
				}
			}

			DataSet  dataset = new DataSet();
			dataset.Tables.Add(table);
			return dataset;
		}

		/// <summary>
		/// This method is used by GetMetadata
		/// to return the property dataset to its
		/// callers.  Restrictions are placed on the returned
		/// meta datatable depending on user specified values.
		/// </summary>
		/// <param name="requester">the requester to use</param>
		/// <param name="restrictions">optionally pass in query paramaters</param>
		/// <returns>property metadata dataset</returns>
		private DataSet GetPropertiesRowset(EQLRequester requester, object[] restrictions)
		{
			DataTable table      = CreatePropertiesTable();
			string appName       = requester.ApplicationName;
			string dbName        = requester.DatabaseName;
			char[] charSet       = new char[]{'[',']'};
			string dUName        = string.Empty;

			// The most specific restriction among member (7), level (6), hierarchy (5) and
			// dimension (4) picks the object whose properties are listed, and an index past the
			// array's length is skipped.
			for (int restrictionIdx = 7; restrictionIdx >= 4; restrictionIdx--)
			{
				if ((restrictions != null) && (restrictions.Length > restrictionIdx) && 
					(restrictions[restrictionIdx] != null) && 
					(!string.IsNullOrEmpty(restrictions[restrictionIdx].ToString())))
				{
					dUName = restrictions[restrictionIdx].ToString().Trim(charSet);
					break;
				}
			}

			string pName        = string.Empty;
			if ((restrictions != null) && (restrictions.Length > 8) && 
				(restrictions[8] != null) && 
				(!string.IsNullOrEmpty(restrictions[8].ToString())))
			{
				pName = restrictions[8].ToString().Trim(charSet);
			}

			if (string.IsNullOrEmpty(dUName))
			{
				MDXDimensionCollection col = requester.GetDimensions();
				requester.FillProperties(col);

				foreach (MDXDimension dim in col)
				{
					if (dim.Properties != null)
					{
						foreach (MDXProperty prop in dim.Properties)
						{
							if ((pName != string.Empty) && (string.Compare(pName, prop.UniqueName, StringComparison.CurrentCultureIgnoreCase) != 0))
								continue;

							DataRow newRow = table.NewRow();

							newRow["PROPERTY_TYPE"] = 1;
							newRow["CATALOG_NAME"] = appName;
							newRow["SCHEMA_NAME"] = dbName;
							newRow["CUBE_NAME"] = dbName;
							newRow["DIMENSION_UNIQUE_NAME"] = string.Format("[{0}]", prop.Dimension);
							newRow["PROPERTY_NAME"] = string.Format("[{0}]", prop.UniqueName);
							newRow["PROPERTY_CAPTION"] = prop.Name;
							// 130 is stored as the data type for every property.
							newRow["DATA_TYPE"] = 130;
							newRow["CHARACTER_MAXIMUM_LENGTH"] = 0;
							newRow["CHARACTER_OCTET_LENGTH"] = 0;

							table.Rows.Add(newRow);
						}
					}
				}
			}
			else
			{
				object element = requester.GetObjectFromUniquename(dUName);
				requester.FillProperties(element);

				// The object is read through reflection, so it must expose a public Properties
				// property of type MDXPropertyCollection.
				PropertyInfo info = element.GetType().GetProperty("Properties");
				MDXPropertyCollection col = (MDXPropertyCollection)info.GetValue(element, null);

				foreach (MDXProperty prop in col)
				{
					if (pName != string.Empty && string.Compare(pName, prop.UniqueName, StringComparison.CurrentCultureIgnoreCase) != 0)
						continue;

					DataRow newRow = table.NewRow();

					newRow["PROPERTY_TYPE"] = 1;
					newRow["CATALOG_NAME"] = appName;
					newRow["SCHEMA_NAME"] = dbName;
					newRow["CUBE_NAME"] = dbName;
					newRow["DIMENSION_UNIQUE_NAME"] = string.Format("[{0}]", prop.Dimension);
					if ((restrictions != null) && (restrictions.Length > 5) && 
						(restrictions[5] != null) && 
						(!string.IsNullOrEmpty(restrictions[5].ToString())))
					{
						newRow["HIERARCHY_UNIQUE_NAME"] = restrictions[5];
					}
					if ((restrictions != null) && (restrictions.Length > 6) && 
						(restrictions[6] != null) && 
						(!string.IsNullOrEmpty(restrictions[6].ToString())))
					{
						newRow["LEVEL_UNIQUE_NAME"] = restrictions[6];
					}
					if ((restrictions != null) && (restrictions.Length > 7) && 
						(restrictions[7] != null) && 
						(!string.IsNullOrEmpty(restrictions[7].ToString())))
					{
						newRow["MEMBER_UNIQUE_NAME"] = restrictions[7];
					}
					newRow["PROPERTY_NAME"] = string.Format("[{0}]", prop.UniqueName);
					newRow["PROPERTY_CAPTION"] = prop.Name;
					newRow["DATA_TYPE"] = 130;
					newRow["CHARACTER_MAXIMUM_LENGTH"] = 0;
					newRow["CHARACTER_OCTET_LENGTH"] = 0;

					table.Rows.Add(newRow);
				}
			}

			DataSet  dataset = new DataSet();
			dataset.Tables.Add(table);
			return dataset;
		}

		/// <summary>
		/// A private method to determine if the metadata
		/// table row passes the restriction checks placed on
		/// the hierarchies dataset table.
		/// </summary>
		/// <param name="row">The row to check for restriction passage</param>
		/// <param name="restrictions">The restrictions we need to check against.</param>
		/// <returns>boolean indicating pass/fail restriction check</returns>
		private bool HierarchyRowPassesRestrictions(DataRow row, object[] restrictions)
		{
			if (restrictions == null)
			{
				return true;
			}

			string restrictValue = string.Empty;
			// The array must hold all six hierarchy restriction slots. Comparison is by
			// upper-case, and null slots are ignored.
			if (restrictions[(int)hierarchyRestriction.CatalogName] != null)
			{
				restrictValue = restrictions[(int)hierarchyRestriction.CatalogName].ToString();
				if (restrictValue.ToUpper() != row["CATALOG_NAME"].ToString().ToUpper())
				{
					return false;
				}
			}
			if (restrictions[(int)hierarchyRestriction.CubeName] != null)
			{
				restrictValue = restrictions[(int)hierarchyRestriction.CubeName].ToString();
				if (restrictValue.ToUpper() != row["CUBE_NAME"].ToString().ToUpper())
				{
					return false;
				}
			}
			if (restrictions[(int)hierarchyRestriction.DimensionUniqueName] != null)
			{
				restrictValue = restrictions[(int)hierarchyRestriction.DimensionUniqueName].ToString();
				if (restrictValue.ToUpper() != row["DIMENSION_UNIQUE_NAME"].ToString().ToUpper())
				{
					return false;
				}
			}
			if (restrictions[(int)hierarchyRestriction.HierarchyName] != null)
			{
				restrictValue = restrictions[(int)hierarchyRestriction.HierarchyName].ToString();
				if (restrictValue.ToUpper() != row["HIERARCHY_NAME"].ToString().ToUpper())
				{
					return false;
				}
			}
			if (restrictions[(int)hierarchyRestriction.HierarchyUniqueName] != null)
			{
				restrictValue = restrictions[(int)hierarchyRestriction.HierarchyUniqueName].ToString();
				if (restrictValue.ToUpper() != row["HIERARCHY_UNIQUE_NAME"].ToString().ToUpper())
				{
					return false;
				}
			}
			if (restrictions[(int)hierarchyRestriction.SchemaName] != null)
			{
				restrictValue = restrictions[(int)hierarchyRestriction.SchemaName].ToString();
				if (restrictValue.ToUpper() != row["SCHEMA_NAME"].ToString().ToUpper())
				{
					return false;
				}
			}
			return true;
		}

        
        /// <summary>
        /// Creates the MDSCHEMA_HIERARCHIES dataset.
        /// </summary>
        private DataTable CreateHierarchiesTable()
        {
            DataTable table = new DataTable("rowsetTable");

            // Add the .NET OLAP columns to sync with MSAS.
            table.Columns.Add("CATALOG_NAME", Type.GetType("System.String"));
            table.Columns.Add("SCHEMA_NAME", Type.GetType("System.String"));
            table.Columns.Add("CUBE_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("HIERARCHY_NAME", Type.GetType("System.String"));
            table.Columns.Add("HIERARCHY_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("HIERARCHY_GUID", Type.GetType("System.String"));
            table.Columns.Add("HIERARCHY_CAPTION", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_TYPE", Type.GetType("System.Int16"));
            table.Columns.Add("HIERARCHY_CARDINALITY", Type.GetType("System.UInt32"));
            table.Columns.Add("DEFAULT_MEMBER", Type.GetType("System.String"));
            table.Columns.Add("ALL_MEMBER", Type.GetType("System.String"));
            table.Columns.Add("DESCRIPTION", Type.GetType("System.String"));
            table.Columns.Add("STRUCTURE", Type.GetType("System.Int16"));
            table.Columns.Add("IS_VIRTUAL", Type.GetType("System.Boolean"));
            table.Columns.Add("IS_READWRITE", Type.GetType("System.Boolean"));
            table.Columns.Add("DIMENSION_UNIQUE_SETTINGS", Type.GetType("System.Int32"));
            table.Columns.Add("DIMENSION_MASTER_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_IS_VISIBLE", Type.GetType("System.Boolean"));
            table.Columns.Add("HIERARCHY_ORDINAL", Type.GetType("System.UInt32"));
            table.Columns.Add("DIMENSION_IS_SHARED", Type.GetType("System.Boolean"));

            return table;
        }


        /// <summary>
        /// Creates the MDSCHEMA_LEVELS dataset.
        /// </summary>
        private DataTable CreateLevelsTable()
        {
            DataTable table = new DataTable("rowsetTable");

            // Add the .NET OLAP columns to sync with MSAS.
            table.Columns.Add("CATALOG_NAME", Type.GetType("System.String"));
            table.Columns.Add("SCHEMA_NAME", Type.GetType("System.String"));
            table.Columns.Add("CUBE_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("HIERARCHY_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("LEVEL_NAME", Type.GetType("System.String"));
            table.Columns.Add("LEVEL_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("LEVEL_GUID", Type.GetType("System.Guid"));
            table.Columns.Add("LEVEL_CAPTION", Type.GetType("System.String"));
            table.Columns.Add("LEVEL_NUMBER", Type.GetType("System.UInt32"));
            table.Columns.Add("LEVEL_CARDINALITY", Type.GetType("System.UInt32"));
            table.Columns.Add("LEVEL_TYPE", Type.GetType("System.Int32"));
            table.Columns.Add("DESCRIPTION", Type.GetType("System.String"));

            return table;
        }


        /// <summary>
        /// Creates the MDSCHEMA_PROPERTIES dataset.
        /// </summary>
        private DataTable CreatePropertiesTable()
        {
            DataTable table = new DataTable("rowsetTable");

            table.Columns.Add("PROPERTY_TYPE", Type.GetType("System.Int32"));
            table.Columns.Add("CATALOG_NAME", Type.GetType("System.String"));
            table.Columns.Add("SCHEMA_NAME", Type.GetType("System.String"));
            table.Columns.Add("CUBE_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("HIERARCHY_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("LEVEL_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("MEMBER_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("PROPERTY_NAME", Type.GetType("System.String"));
            table.Columns.Add("PROPERTY_CAPTION", Type.GetType("System.String"));
            table.Columns.Add("DATA_TYPE", Type.GetType("System.UInt32"));
            table.Columns.Add("CHARACTER_MAXIMUM_LENGTH", Type.GetType("System.UInt32"));
            table.Columns.Add("CHARACTER_OCTET_LENGTH", Type.GetType("System.UInt32"));
            table.Columns.Add("NUMERIC_PRECISION", Type.GetType("System.UInt32"));
            table.Columns.Add("NUMERIC_SCALE", Type.GetType("System.Int32"));
            table.Columns.Add("DESCRIPTION", Type.GetType("System.String"));
            
            return table;
        }


        /// <summary>
        /// Creates the MDSCHEMA_DIMENSIONS dataset.
        /// </summary>
        private DataTable CreateDimensionsTable()
        {
            DataTable table = new DataTable("rowsetTable");

            // Add the .NET OLAP columns to sync with MSAS.
            table.Columns.Add("CATALOG_NAME", Type.GetType("System.String"));
            table.Columns.Add("SCHEMA_NAME", Type.GetType("System.String"));
            table.Columns.Add("CUBE_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_UNIQUE_NAME", Type.GetType("System.String")); 
            table.Columns.Add("DIMENSION_GUID", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_CAPTION", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_ORDINAL", Type.GetType("System.UInt32"));
            table.Columns.Add("DIMENSION_TYPE", Type.GetType("System.Int16"));
            table.Columns.Add("DIMENSION_CARDINALITY", Type.GetType("System.UInt32"));
            table.Columns.Add("DEFAULT_HIERARCHY", Type.GetType("System.String"));
            table.Columns.Add("DESCRIPTION", Type.GetType("System.String"));
            table.Columns.Add("IS_VIRTUAL", Type.GetType("System.Boolean"));
            table.Columns.Add("IS_READWRITE", Type.GetType("System.Boolean"));
            table.Columns.Add("DIMENSION_UNIQUE_SETTINGS", Type.GetType("System.Int32"));
            table.Columns.Add("DIMENSION_MASTER_UNIQUE_NAME", Type.GetType("System.String"));
            table.Columns.Add("DIMENSION_IS_VISIBLE", Type.GetType("System.Boolean"));

            return table;
        }

        /// <summary>
        /// Creates the MDSCHEMA_CUBES dataset.
        /// </summary>
        private DataTable CreateCubesTable()
        {
            DataTable table = new DataTable("rowsetTable");

            // Add the .NET OLAP columns to sync with MSAS.
            table.Columns.Add("CATALOG_NAME", Type.GetType("System.String"));
            table.Columns.Add("SCHEMA_NAME", Type.GetType("System.String"));
            table.Columns.Add("CUBE_NAME", Type.GetType("System.String"));
            table.Columns.Add("CUBE_GUID", Type.GetType("System.Guid"));
            table.Columns.Add("CREATED_ON", Type.GetType("System.DateTime"));
            table.Columns.Add("LAST_SCHEMA_UPDATE", Type.GetType("System.DateTime"));
            table.Columns.Add("SCHEMA_UPDATED_BY", Type.GetType("System.String"));
            table.Columns.Add("LAST_DATA_UPDATE", Type.GetType("System.DateTime"));
            table.Columns.Add("DATA_UPDATED_BY", Type.GetType("System.String"));
            table.Columns.Add("DESCRIPTION", Type.GetType("System.String"));

            return table;
        }
	}
}
