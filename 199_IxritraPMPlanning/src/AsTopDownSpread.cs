/*
 * Writes top-down spread values into an Analysis Services cube with MDX UPDATE CUBE statements
 * over an AdomdConnection, inside a transaction. BeginTopDownSpread opens the connection, turns
 * each dimension name into a member-key pattern, reads a per-cube commit threshold from the
 * registry and begins the transaction. Each TopDownSpread call builds one tuple. For non-zero
 * levels it first reads the target cell to choose between a data-member write and weighted
 * allocation. EndTopDownSpread commits and closes, CancelTopDownSpread rolls back and closes, and
 * a configured threshold commits and restarts the transaction after every that many writes.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Data.OleDb;
using Ixritra.PM.Diagnostics;
using System.Globalization;
using Microsoft.AnalysisServices.AdomdClient;
using Ixritra.PM.Planning.Alea;
using System.Xml.Serialization;

namespace Ixritra.PM.Planning
{
	public class AsTopDownSpread
	{


		public AsTopDownSpread()
		{
		}

		#region TopDown Methods

		public virtual void BeginTopDownSpread(string server, string database, string cube, string user, string password, string[] dimensionNames)
		{
			// Builds a Data Source and catalog string from server and database, and appends
			// Kerberos when the registry value is true.
			string connectionString = string.Format("DataSource = {0}; catalog = {1};", server, database);
			if (this.GetUseKerberosSetting())
				connectionString += "SSPI=Kerberos;";
			this.BeginTopDownSpread(connectionString, cube, dimensionNames);
		}

		public virtual void BeginTopDownSpread(string connectionString, string cube, string[] dimensionNames)
		{
			try
			{
				this._connection = new AdomdConnection(connectionString);

				try
				{
					this._connection.Open();
				}
				catch(AdomdErrorResponseException e)
				{
					for(int i = 0; i < e.Errors.Count; ++i)
					{
						string tempXX = e.Errors[i].Message;
					}

					TraceFormat.Exception("Error occured to connect to AS database.", e);
					throw;
				}

				_uniqueNameList = new ArrayList();

				if(dimensionNames != null)
				{
					foreach(string tempDimName in dimensionNames)
					{
						// For example, dimension Account gives the pattern [Account].&[{0}], which
						// the int overload fills with a member id to produce the key reference
						// [Account].&[42].
						string tempDim = string.Format("[{0}]", tempDimName) + ".&[{0}]";
						_uniqueNameList.Add(tempDim);
					}
				}


				_cubeName = cube;
				// Sets _ASCommitThreshold only when the registry holds a value; otherwise the
				// field keeps its current value, which is 0 on a new instance and means no
				// intermediate commits.
				this.GetASCommitThreshold(cube);
				transaction = _connection.BeginTransaction();
				_executedWriteback = 0;


			}
			catch(Exception e)
			{
				TraceFormat.Exception("Exception occured in BeginTopDownSpread for AS database", e);
				if(this._connection != null && this._connection.State == ConnectionState.Open)
				{
					this._connection.Close();
				}
				throw e;
			}
		}

		/// <summary>
		/// The i-th id is formatted with the i-th pattern from BeginTopDownSpread, so ids must
		/// follow the order of the dimension names, and an extra id makes the ArrayList indexer
		/// throw. The first member is the target cell and the rest form the slicer of the read
		/// query.
		/// </summary>
		public virtual void TopDownSpread(int[] memberIds,double value, int level)
		{
			StringBuilder dimMem = new StringBuilder();
			try
			{
				StringBuilder relativeMem = new StringBuilder();
				AdomdCommand asCmd = new AdomdCommand();
				asCmd.Connection = this._connection;

				int counter = 0;
				string targetCell = null;
				foreach(int tempMemberID in memberIds)
				{
					if(dimMem.Length != 0)
					{
						dimMem.Append(",");
					}

					dimMem.Append(string.Format((string)this._uniqueNameList[counter], tempMemberID.ToString()));
					dimMem.Append(".datamember ");

					if(counter != 0)
					{
						if(relativeMem.Length != 0)
						{
							relativeMem.Append(",");
						}
						relativeMem.Append(string.Format((string)this._uniqueNameList[counter], tempMemberID.ToString()));
					}
					else
					{
						targetCell = string.Format((string)this._uniqueNameList[counter], tempMemberID.ToString());
					}
					counter++;
				}

				CultureInfo n = new CultureInfo("en-US");

				// For example, cube Plan, ids 1 and 2 on dimensions A and B, and value 1.5 give
				// "UPDATE CUBE [Plan] SET([A].&[1].datamember ,[B].&[2].datamember ) = 1.5".
				string tempNWriteQuery = string.Format(_updateCellValueMDX, this._cubeName, dimMem, value.ToString(n.NumberFormat));
		
				// Level 0 writes directly to the data members without reading the cell first.
				if(level != 0)
				{
					//use weighted allocation when the cell already holds a value
					string  tempNWriteReadQuery = string.Format(_readCellValueMDX, targetCell, this._cubeName, relativeMem);

					asCmd.CommandText = tempNWriteReadQuery;

					AdomdDataReader readR = null;
					try
					{
						readR = asCmd.ExecuteReader();

						if(readR.Read())
						{
							if(readR[0] != null && readR[0] != DBNull.Value)
							{
								double  cellValue = Convert.ToDouble(readR[0]);
								// Only an existing non-null, non-zero value switches the write to
								// the members themselves with use_weighted_allocation, as in
								// "SET([A].&[1] ,[B].&[2] ) = 1.5 use_weighted_allocation". No
								// row, a null or a zero keeps the plain data-member write.
								if(cellValue != 0)
								{
									tempNWriteQuery = tempNWriteQuery.Replace(".datamember ", " ");
									tempNWriteQuery = tempNWriteQuery + " use_weighted_allocation";
									TraceFormat.Verbose(string.Format("Spread value from cell '{0}'.",dimMem.ToString()), "TopDownSpread");
								}
								else
								{
									TraceFormat.Verbose(string.Format("Write to cell '{0}'.",dimMem.ToString()), "TopDownSpread");
								}
							}
							else
							{
								TraceFormat.Verbose(string.Format("Write to cell '{0}'.", dimMem.ToString()), "TopDownSpread");
							}

						}
						else
						{
							TraceFormat.Verbose(string.Format("Write to cell '{0}'.", dimMem.ToString()), "TopDownSpread");
						}
					}
					catch(Exception)
					{
						if(readR != null)
						{
							readR.Close();
						}
						throw;
					}

					readR.Close();
				}

				asCmd.CommandText = tempNWriteQuery;

				asCmd.ExecuteNonQuery();
				// Counts only successful writes toward the commit threshold.
				_executedWriteback++;
			}
			catch(Exception e)
			{
				TraceFormat.Exception(string.Format("Exception occured in Spread Cell '{0}' for AS.", dimMem),e);
				throw e; 
			}
			finally
			{
				if(this.transaction != null)
				{
					// Runs after success or failure. With a threshold of 500, for example, the
					// 500th successful write commits the work so far, starts a new transaction and
					// resets the count to 0.
					if(this._ASCommitThreshold != 0 && this._executedWriteback >= this._ASCommitThreshold)
					{
						this.transaction.Commit();
						this.transaction = this._connection.BeginTransaction();
						this._executedWriteback = 0;
					}
				}
			}
		}

		/// <summary>
		/// Same flow as the int overload, but takes complete member unique names, so the patterns
		/// from BeginTopDownSpread are not used; the first name is the target cell.
		/// </summary>
		public virtual void TopDownSpread(string[] uniqueMemberIds,double value, int level)
		{
			StringBuilder dimMem = new StringBuilder();
			try
			{
				StringBuilder relativeMem = new StringBuilder();
				AdomdCommand asCmd = new AdomdCommand();
				asCmd.Connection = this._connection;

				int counter = 0;
				foreach(string tempUniqueMemberID in uniqueMemberIds)
				{
					if(dimMem.Length != 0)
					{
						dimMem.Append(",");
					}

					dimMem.Append(tempUniqueMemberID);
					dimMem.Append(".datamember ");

					if(counter != 0)
					{
						if(relativeMem.Length != 0)
						{
							relativeMem.Append(",");
						}
						relativeMem.Append(tempUniqueMemberID);
					}
					counter++;
				}

				CultureInfo n = new CultureInfo("en-US");

				string tempNWriteQuery = string.Format(_updateCellValueMDX, this._cubeName, dimMem, value.ToString(n.NumberFormat));

				if(level != 0)
				{
					//use weighted allocation when the cell already holds a value
					string tempNWriteReadQuery = string.Format(_readCellValueMDX, uniqueMemberIds[0], this._cubeName, relativeMem);

					asCmd.CommandText = tempNWriteReadQuery;

					AdomdDataReader readR = null;
					try
					{
						readR = asCmd.ExecuteReader();

						if(readR.Read())
						{
							if(readR[0] != null && readR[0] != DBNull.Value)
							{
								double  cellValue = Convert.ToDouble(readR[0]);

								if(cellValue != 0)
								{
									tempNWriteQuery = tempNWriteQuery.Replace(".datamember ", " ");
									tempNWriteQuery = tempNWriteQuery + " use_weighted_allocation";
									TraceFormat.Verbose(string.Format("Spread value from cell '{0}'.",dimMem.ToString()), "TopDownSpread");
								}
								else
								{
									TraceFormat.Verbose(string.Format("Write to cell '{0}'.",dimMem.ToString()), "TopDownSpread");
								}
							}
							else
							{
								TraceFormat.Verbose(string.Format("Write to cell '{0}'.",dimMem.ToString()), "TopDownSpread");
							}
						}
						else
						{
							TraceFormat.Verbose(string.Format("Write to cell '{0}'.",dimMem.ToString()), "TopDownSpread");
						}

						readR.Close();
					}
					catch(Exception)
					{
						if(readR != null)
						{
							readR.Close();
						}
						throw;
					}
				}

				asCmd.CommandText = tempNWriteQuery;
				asCmd.ExecuteNonQuery();
				_executedWriteback++;
			}
			catch(Exception e)
			{
				TraceFormat.Exception(string.Format("Exception occured in Spread Cell '{0}' for AS.",dimMem), e);
				throw;
			}
			finally
			{
				if(this.transaction != null)
				{
					if(this._ASCommitThreshold != 0 && this._executedWriteback >= this._ASCommitThreshold)
					{
						this.transaction.Commit();
						this.transaction = this._connection.BeginTransaction();
						this._executedWriteback = 0;
					}
				}
			}
		}

		/// <summary>
		/// Commits whatever is pending even below the threshold. It needs a prior successful
		/// BeginTopDownSpread, because _connection and _uniqueNameList are dereferenced.
		/// </summary>
		public virtual void EndTopDownSpread()
		{
			if(this.transaction != null)
			{
				//try to commit the changes
				this.transaction.Commit();
			}


			if(_connection.State == ConnectionState.Open)
			{
				this._connection.Close();
			}
			
			this._connection = null;

			this._cubeName = null;

			this._uniqueNameList.Clear();

			this._uniqueNameList = null;
		}

		/// <summary>
		/// Rolls back only the writes made since the last threshold commit; earlier intermediate
		/// commits stay in the cube.
		/// </summary>
		public virtual void CancelTopDownSpread()
		{
			//Cancel transaction 
			if(this.transaction != null)
			{
				this.transaction.Rollback();
				this.transaction = null;
			}

			if(this._connection.State == ConnectionState.Open)
			{
				this._connection.Close();
			}

			this._connection = null;

			this._cubeName = null;

			this._uniqueNameList.Clear();

			this._uniqueNameList = null;
		}

		#endregion
		protected AdomdConnection _connection;
		protected ArrayList _uniqueNameList;
		protected string _cubeName;
		/// <summary>
		/// Placeholders: cube name, comma-separated tuple, and value formatted in en-US.
		/// </summary>
		protected string _updateCellValueMDX = "UPDATE CUBE [{0}] SET({1}) = {2}";
		/// <summary>
		/// The tripled braces produce a literal set, for example "SELECT {[A].&amp;[1]} on columns
		/// FROM [Plan] WHERE ([B].&amp;[2])".
		/// </summary>
		protected string _readCellValueMDX = "SELECT {{{0}}} on columns FROM [{1}] WHERE ({2})";
		/// <summary>
		/// Zero means intermediate commits are off and everything is committed only at
		/// EndTopDownSpread.
		/// </summary>
		protected int _ASCommitThreshold;


		protected AdomdTransaction transaction;
		/// <summary>
		/// Successful writes since the transaction last began; compared with _ASCommitThreshold.
		/// </summary>
		protected int _executedWriteback;
		/// <summary>
		/// Use Kerberos for authentication to the Analysis Services database?
		/// </summary>
		protected bool GetUseKerberosSetting()
		{
			// The key must exist under HKLM even when Kerberos is not wanted, or this throws. A
			// missing value gives false. Convert.ToBoolean maps a number to false only when it is
			// 0, and accepts a string only when it reads True or False.
			string keyPath = @"SOFTWARE\Ixritra\ModelManagerService";
			Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
			if (null == myKey) 
				throw new System.ApplicationException("The registry key [" + keyPath + "] is missing or cannot be accessed.");
			string valueName = "UseKerberos";
			object myValue = myKey.GetValue(valueName);
			if (null == myValue)
				return false;
			bool useKerberos = System.Convert.ToBoolean(myValue);
			return useKerberos;
		}

		/// <summary>
		/// This class never changes it; the batch writer in the derived class sets it.
		/// </summary>
		public int NumErrors = 0;

		/// Gets the registry values that specify individual commit thresholds for specific cubes
		private void GetASCommitThreshold(string cubeName)
		{
			// Looks for a value named after the cube first, then a value named default. A missing
			// key, or an exception while opening it, leaves the threshold unchanged.
			string keyString="Software\\Ixritra\\TDS\\ASCommitThreshold";
			Microsoft.Win32.RegistryKey MyReg=null;
			
			try
			{
				MyReg=Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyString);
			}
			catch(Exception)
			{
				//ignore
			}

			if (MyReg == null)
				return;

			object result = null;
			result = MyReg.GetValue(cubeName);
			if (result != null) 
			{
				this._ASCommitThreshold = Convert.ToInt32(result);
				return;
			}

			result = MyReg.GetValue("default");
			if (result != null)
			{
				this._ASCommitThreshold = Convert.ToInt32(result);
			}
		}
	}
}
