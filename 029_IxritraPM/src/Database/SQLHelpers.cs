/*
 * Reads from an OLE DB source named by a connection string, each method opening its own
 * connection, filling a new DataSet and closing the connection in a finally block. An empty
 * connection string skips all work and returns an empty DataSet. Any failure is traced and then
 * rethrown, so callers still get the original exception. GetDBViews reads view metadata,
 * QueryDBView confirms a view exists before reading its rows, and QueryDB runs the given query
 * text as is.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace Ixritra.PM.Database
{
	public class SQLHelpers
	{
		#region Constructors
		/// <summary>
		/// Initialises a new instance of the <see cref="SQLHelpers"/> class.
		/// </summary>
		public SQLHelpers()
		{
		}
		#endregion

		#region Connecting to a DB
		public DataSet GetDBViews(string sConnect)
		{
			DataSet ds = new DataSet();
			System.Data.OleDb.OleDbConnection conn = null;
			try
			{
				if (sConnect != "")
				{
					conn = new System.Data.OleDb.OleDbConnection(sConnect);
					conn.Open();
					DataTable dt;
					// The restriction array matches catalog, schema, table name and table type;
					// the three nulls leave those open, so every view is listed.
					dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "VIEW" });
					ds.Tables.Add(dt);
				}
			}
			catch (Exception exc)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception(
					"Unable to get a list of views."
					, exc
					);
				throw;
			}
			finally
			{
				if (conn != null) conn.Close();
			}
			return ds;
		}

		public DataSet QueryDBView(string sConnect, string sViewName)
		{
			DataSet ds = new DataSet();

			System.Data.OleDb.OleDbConnection conn = null;
			try
			{
				if (sConnect != "")
				{
					conn = new System.Data.OleDb.OleDbConnection(sConnect);
					conn.Open();
					DataTable dt;
					dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, sViewName, "VIEW" });
					// With zero or several matching views no query runs and the DataSet is
					// returned with no tables.
					if (dt.Rows.Count == 1)
					{
						// Doubling closing brackets keeps the name inside one bracketed
						// identifier, so a view named a]b becomes [a]]b].
						string sql = "SELECT * FROM [" + sViewName.Replace("]", "]]") + "]";
						System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, conn);
						System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(cmd);
						// Maps the adapter's default source table name to the view name so the
						// filled table is named after the view.
						da.TableMappings.Add("Table", sViewName);
						da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
						da.Fill(ds, sViewName);

					}
				}
			}
			catch (Exception exc)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception(
					"Unable to get a list of views."
					, exc
					);
				throw;
			}
			finally
			{
				if (conn != null) conn.Close();
			}
			return ds;
		}
		public DataSet QueryDB(string sConnect, string sQuery)
		{
			DataSet ds = new DataSet();

			System.Data.OleDb.OleDbConnection conn = null;
			try
			{
				if (sConnect != "")
				{
					conn = new System.Data.OleDb.OleDbConnection(sConnect);
					System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter();
					adapter.SelectCommand = new System.Data.OleDb.OleDbCommand(sQuery, conn);
					adapter.Fill(ds);
				}
			}
			catch (Exception exc)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception(
					"Unable to get a list of views."
					, exc
					);
				throw;
			}
			finally
			{
				if (conn != null) conn.Close();
			}
			return ds;
		}
		#endregion
	}
}
