/*
 * Holds the metadata of one dimension table and reads per-member properties from it over an open
 * OleDbConnection. The constructor rejects null arguments and a closed connection, and keeps the
 * connection for all later queries. GetMemberId looks up one id by name. LoadMemberProperty
 * refills the _memberProperties cache for a list of ids: currency data for ORGANIZATIONSTRUCTURE
 * dimensions, or rate, decimals and type for SCHEDULE dimensions. It matches the ids with a
 * literal IN list, or from 250 ids up through a temporary table from CreateTempTable. GetProperty
 * reads those cached lists by position, so it only finds ids loaded by the latest
 * LoadMemberProperty call.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using Ixritra.PM.Diagnostics;
using System.Text;

namespace Ixritra.PM.Planning
{
	internal class Dimension 

	{

		public Dimension(OleDbConnection connection, int dimId, string dimType, string dimName, string dimShape, string dimTable, string dimColName, string schema)
		{
			// schema is not checked here and may be null.
			if(dimType == null || dimName == null || dimShape == null || dimTable == null || dimColName == null)
			{
				throw new ArgumentNullException("Parameter(s) passed into Dimension constructor is null");
			}

			if(connection == null)
			{
				throw new ArgumentNullException("connection");
			}

			// The state is compared as text, so only the Closed state is refused.
			if (string.Compare(connection.State.ToString(), "Closed", true) == 0)
			{
				throw new ApplicationException("The connection to the database is not open");
			}


			_dimId = dimId ; 
			// Stored upper-cased; the type comparisons in LoadMemberProperty ignore case as well.
			_dimType = dimType.ToUpper();
			_dimName = dimName;
			_dimShape = dimShape;
			_dimTable = dimTable;
			_dimColName = dimColName;
			_schema = schema;
			_connection = connection;
		}

		// The system-table column names the dimension queries use.
		protected const string MEM_ID = TableColumnName.MemberId;
		protected const string MEM_PID = TableColumnName.MemberParentId;
		protected const string SET_ID = TableColumnName.SetId;
		protected const string SET_ORDER = TableColumnName.SetOrder;

		#region Properties

		private int _dimId;
		public  int DimensionId
		{
			get
			{
				return _dimId;
			}
			set
			{
				_dimId = value;
			}
		}

		/// <summary>
		/// This field is declared above DimensionName, but DimensionName reads _dimName and
		/// DimensionType reads this field.
		/// </summary>
		private string _dimType;
		public  string DimensionName 
		{
			get
			{
				return _dimName;
			}
			set
			{
				_dimName = value;
			}
		}

		private string _dimName;
		public  string DimensionType
		{
			get
			{
				return _dimType;
			}
			set
			{
				_dimType = value;
			}
		}
		private string _dimColName;
		public  string DimensionColName
		{
			get
			{

				return _dimColName;
			}
			set
			{
				_dimColName = value;
			}
		}
		private string _dimTable;
		public  string DimensionTable 
		{
			get
			{
				return _dimTable;
			}
			set
			{
				_dimTable = value;
			}
		}

		private string _dimShape;
		public  string DimensionShape 
		{
			get
			{
				return _dimShape;
			}
			set
			{
				_dimShape = value;
			}
		}

		protected OleDbConnection _connection;
		protected string _schema;
		#endregion

		/// <summary>
		/// UnitCurrencyId and LineRateId read slot 0 of a cached list, UnitPrecision and
		/// LinePrecision read slot 1, and LineFormulaType reads slot 2, which only SCHEDULE lists
		/// have.
		/// </summary>
		public enum PropertyType
		{
			UnitCurrencyId = 0,
			LineRateId,
			UnitPrecision,
			LinePrecision,
			LineFormulaType
		}

		/// <summary>
		/// The name is bound as a parameter, while schema and table are placed into the SQL text.
		/// The first row's mem_id is returned; no row or a null id throws ApplicationException.
		/// </summary>
		public int GetMemberId(string memName)
		{
			if(memName == null)
			{
				throw new ArgumentNullException("memName");
			}

			StringBuilder sqlString = new StringBuilder();


			sqlString.Append(string.Format("select {0} from ","mem_id"));
			sqlString.Append(string.Format("{0}.{1}",_schema,_dimTable));
			sqlString.Append(string.Format(" where {0} = ?","mem_name"));

			OleDbCommand cmd = new OleDbCommand(sqlString.ToString(),_connection);
			OleDbParameter memNameParam = cmd.Parameters.Add("mem_name",OleDbType.VarWChar);
			memNameParam.Value = memName;

			object result = cmd.ExecuteScalar();
			cmd.Dispose();
			if(result != null && result != System.DBNull.Value)
			{
				return Convert.ToInt32(result);
			}

			throw new ApplicationException(string.Format("{0} doesn't exist in {1}",memName,DimensionName));
		}

		/// <summary>
		/// Clears the cache first, so only ids from the latest call can be read afterwards.
		/// </summary>
		public void LoadMemberProperty(ArrayList memberIds)
		{
			//get the currency information
			_memberProperties.Clear();
	
			StringBuilder strBuiler = new StringBuilder();

			string tempTableName = null;
			StringBuilder memListBuilder = new StringBuilder();

			// For example, 300 ids are inserted into a temporary table and matched by subquery,
			// while 10 ids become a literal list such as 1,2,3.
			if(memberIds.Count >= 250)
			{
				tempTableName = CreateTempTable(_connection, memberIds);

			}
			else
			{
				foreach(int memId in memberIds)
				{
					if(memListBuilder.Length != 0)
					{
						memListBuilder.Append(",");
					}
					memListBuilder.Append(memId.ToString());
				}
			}


			try
			{
				// Joins the dimension table with the CURR table on the currency id and caches
				// [currency id, decimals], using -1 for either column when it is null.
				if(string.Compare(DimensionType,"ORGANIZATIONSTRUCTURE", true) == 0)
				{
					if(tempTableName != null)
					{
						strBuiler.Append(string.Format("SELECT u.MEM_ID, u.CURR_ID, c.DECIMALS FROM {0}.{1} u, {0}.CURR c",
							_schema, DimensionTable));
						strBuiler.Append(string.Format(" WHERE u.CURR_ID = c.MEM_ID and (u.MEM_ID IN (SELECT MEM_ID FROM {0}))", tempTableName));
					}
					else
					{
						strBuiler.Append(string.Format("SELECT u.MEM_ID, u.CURR_ID, c.DECIMALS FROM {0}.{1} u, {0}.CURR c",
							_schema, DimensionTable));
						strBuiler.Append(string.Format(" WHERE u.CURR_ID = c.MEM_ID and u.MEM_ID IN ({0})", memListBuilder.ToString()));
					}


					OleDbCommand cmd = new OleDbCommand(strBuiler.ToString(), _connection);
					OleDbDataReader reader = cmd.ExecuteReader();

					while(reader.Read())
					{
						int memId;
						int currId ;
						int currDecimal;

						memId = Convert.ToInt32(reader[0]);

						if(reader[1] != null && reader[1] != System.DBNull.Value)
						{
							currId = Convert.ToInt32(reader[1]);
						}
						else
						{
							currId = -1;
						}

						if(reader[2] != null && reader[2] != System.DBNull.Value)
						{
							currDecimal = Convert.ToInt32(reader[2]);
						}
						else
						{
							currDecimal = -1;
						}

						ArrayList propertiesList = new ArrayList();
						propertiesList.Add(currId);
						propertiesList.Add(currDecimal);

						// If the query returns the same member twice, the first row is kept.
						if(!_memberProperties.Contains(memId))
						{
							_memberProperties.Add(memId, propertiesList);
						}
					}
					reader.Close();

					cmd.Dispose();
				}

				//get the rate and decimal information
				if(string.Compare(DimensionType, "SCHEDULE", true) == 0)
				{
					if(tempTableName != null)
					{
						strBuiler.Append(string.Format("SELECT MEM_ID, RATE_ID, DECIMALS, MEM_TYPE FROM {0}.LINE WHERE MEM_ID IN (SELECT MEM_ID FROM {1})", _schema, tempTableName));
					}
					else
					{
						strBuiler.Append(string.Format("SELECT MEM_ID, RATE_ID, DECIMALS, MEM_TYPE FROM {0}.LINE WHERE MEM_ID in ({1})", _schema, memListBuilder.ToString()));
					}



					OleDbCommand cmd = new OleDbCommand(strBuiler.ToString(), _connection);

					TraceFormat.Verbose(string.Format("Load Member Property: {0}.", strBuiler.ToString()), "Query");

					OleDbDataReader reader = cmd.ExecuteReader();

					int memId;
					int rateId;
					int decimals;
					string memType;
					memId = -1;
					rateId = -1;
					decimals = -1;
					memType = "";
					// Caches [rate id, decimals, member type], using -1 for a null number and an
					// empty string for a null type. Columns are read by name here.
					while(reader.Read())
					{
						memId = Convert.ToInt32(reader["MEM_ID"]);

						if(reader["RATE_ID"] != null && reader["RATE_ID"] != System.DBNull.Value)
						{
							rateId = Convert.ToInt32(reader["RATE_ID"]);
						}
						else
						{
							rateId = -1;
						}

						if(reader["DECIMALS"] != null && reader["DECIMALS"] != System.DBNull.Value)
						{
							decimals = Convert.ToInt32(reader["DECIMALS"]);
						}
						else
						{
							decimals = -1;
						}

						if(reader["MEM_TYPE"] != null && reader["MEM_TYPE"] != System.DBNull.Value)
						{
							memType = reader["MEM_TYPE"].ToString();
						}
						else
						{
							memType = "";
						}

						ArrayList propertiesList = new ArrayList();
						propertiesList.Add(rateId);
						propertiesList.Add(decimals);
						propertiesList.Add(memType);

						if(!_memberProperties.Contains(memId))
						{
							_memberProperties.Add(memId, propertiesList);
						}
					}

					reader.Close();

					cmd.Dispose();

				}
			}
			catch(Exception)
			{
				//errors are ignored, the properties loaded so far are kept
			}
			finally
			{
				// The temporary table is truncated and dropped whether loading succeeded or not;
				// an error in these commands is not caught and propagates to the caller.
				if(tempTableName != null)
				{
					string strSql = "TRUNCATE TABLE " + tempTableName;
					OleDbCommand tcmd = new OleDbCommand(strSql,_connection);
					tcmd.ExecuteNonQuery();
					tcmd.Dispose();

					string dropSql = "DROP TABLE " + tempTableName;
					OleDbCommand dcmd = new OleDbCommand(dropSql, _connection);
					dcmd.ExecuteNonQuery();
					dcmd.Dispose();
				}
			}
		}

		/// <summary>
		/// An id not in the cache throws ApplicationException. A known id asked for a type this
		/// overload does not handle, such as LineFormulaType, yields -1. Slots are read whichever
		/// dimension type filled the list.
		/// </summary>
		public void GetProperty(PropertyType type, int memberId,ref int propertyValue)
		{
			int 		  svalue = -1;	
			ArrayList  propertiesList;
			if(_memberProperties.Contains(memberId))
			{
				propertiesList = (ArrayList)_memberProperties[memberId];
				switch(type)
				{
					case PropertyType.UnitCurrencyId:
					{
						svalue = (int)propertiesList[0];
						break;
					}
					case PropertyType.UnitPrecision :
					{
						svalue = (int)propertiesList[1];
						break;
					}
					case PropertyType.LineRateId:
					{
						svalue = (int)propertiesList[0];
						break;
					}
					case PropertyType.LinePrecision:
					{
						svalue = (int)propertiesList[1];
						break;
					}
					default:break;
				}
				propertyValue = svalue;  
			}
			else
			{
				throw new ApplicationException(string.Format("Can not find property for Id: {0} in {1} dimension", memberId, DimensionName));
			}
		}
		/// <summary>
		/// Only LineFormulaType is handled and any other type yields an empty string. On a two-slot
		/// ORGANIZATIONSTRUCTURE list, reading slot 2 makes the ArrayList indexer throw.
		/// </summary>
		public void GetProperty(PropertyType type, int memberId, ref string propertyValue)
		{
			string svalue = "";	
			if(_memberProperties.Contains(memberId))
			{
				ArrayList propertiesList;
				propertiesList = (ArrayList)_memberProperties[memberId];
				switch(type)
				{
					case PropertyType.LineFormulaType:
					{
						svalue = propertiesList[2].ToString();
						break;
					}
					default:break;
				}
				propertyValue = svalue;  
			}
			else
			{
				throw new ApplicationException(string.Format("Can not find property for Id: {0} in {1} dimension", memberId, DimensionName));
			}
		}

		/// <summary>
		/// Splits the ids into comma-separated chunks of at most 250; for example, 600 ids give
		/// three builders holding 250, 250 and 100 ids.
		/// </summary>
		private ArrayList CreateMemberListArray(ArrayList memberIdList)
		{
			int tempCounter = 0;
			StringBuilder tempIdList = new StringBuilder();

			ArrayList tempList = new ArrayList();

			for(int i = 0; i < memberIdList.Count; ++i)
			{

				if(tempCounter != 0)
				{
					tempIdList.Append(", ");
				}

				tempIdList.Append(memberIdList[i].ToString());

				++tempCounter;

				if(tempCounter >= 250)
				{
					tempList.Add(tempIdList);

					tempCounter = 0;

					tempIdList = new StringBuilder();
				}
			}

			if(tempIdList.Length != 0)
			{
				tempList.Add(tempIdList);
			}

			return tempList;
		}



		/// <summary>
		/// Creates a table with one MEM_ID column and inserts each id with its own parameterised
		/// INSERT, one command per id. It returns the table name for the caller to query and later
		/// drop.
		/// </summary>
		protected string CreateTempTable(OleDbConnection tempConnection, ArrayList leafMembers)
		{
			DateTime d = System.DateTime.Now;
			int milsecond = d.Millisecond;

			string milsecondStr = milsecond.ToString();

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = tempConnection;

			// The seed comes from a new GUID, so the name differs by a random number as well as by
			// the dimension id and the current millisecond (0 to 999).
			Random rNum = new Random(Guid.NewGuid().GetHashCode());
			// The provider is read from the stored _connection, while the commands run on
			// tempConnection.
			if(string.Compare(_connection.Provider, "OraOLEDB.Oracle", true) == 0)
			{
				// The name joins a prefix, the dimension id, a non-negative random number and the
				// current millisecond; ON COMMIT PRESERVE ROWS keeps the rows across commits.
				string tempTableName ="temp"+ DimensionId.ToString()+rNum.Next().ToString()+milsecondStr;

				cmd.CommandText = "CREATE GLOBAL TEMPORARY TABLE " + tempTableName + " (MEM_ID numeric) ON COMMIT PRESERVE ROWS";

				cmd.ExecuteNonQuery();

				cmd.CommandText = "INSERT INTO " + tempTableName + " VALUES (?)";
				cmd.Parameters.Add("memId",OleDbType.Integer);

				foreach(int tempMemId in leafMembers)
				{
					cmd.Parameters["memId"].Value = tempMemId;
					cmd.ExecuteNonQuery();
				}
				cmd.Parameters.Clear();
				cmd.Dispose();
				return tempTableName;
			}
			else
			{
				// Any provider other than OraOLEDB.Oracle gets a plain CREATE TABLE with a ##
				// prefixed name built the same way.
				string tempTableName = "##Temp"+ DimensionId.ToString()+rNum.Next().ToString()+milsecondStr;

				cmd.CommandText = "CREATE TABLE " + tempTableName + " (MEM_ID INT)";

				cmd.ExecuteNonQuery();

				cmd.CommandText = "INSERT INTO " + tempTableName + " VALUES (?)";
				cmd.Parameters.Add("memId",OleDbType.Integer);

				foreach(int tempMemId in leafMembers)
				{
					cmd.Parameters["memId"].Value = tempMemId;
					cmd.ExecuteNonQuery();
				}

				cmd.Parameters.Clear();
				cmd.Dispose();
				return tempTableName;
			}
		}

		/// <summary>
		/// Keyed by boxed int member id; each value is the ArrayList of slots built by
		/// LoadMemberProperty.
		/// </summary>
		protected Hashtable _memberProperties = new Hashtable();

	}
}
