/*
 * Reads each year's member id and order from the schema's year table once, when constructed over
 * an already open connection. It then answers which of two years comes later by comparing their
 * stored orders, not their ids.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Collections;

namespace Ixritra.PM.Planning
{
	/// <summary>
	/// Year dimension; knows the order of the years in the year table.
	/// </summary>
	internal class YearDimension :  Dimension
	{
		/// <summary>
		/// Holds boxed int keys and values, which the casts in IsGreaterThan rely on.
		/// </summary>
		private Hashtable _yearInfo = new Hashtable();
		public YearDimension( OleDbConnection connection, int dimId, string dimType, string dimName, string dimShape,
			string dimTable, string dimColName, string schema): base(connection, dimId,dimType, dimName, dimShape,
			dimTable, dimColName, schema)
		{
			if (string.Compare(_connection.State.ToString(),"Close",true)==0)
			{
				throw new System.ArgumentException("The connection that passed in should be open", "connection");
			}

			StringBuilder sql = new StringBuilder();
			sql.Append( string.Format("select {0}, {1} ", TableColumnName.MemberId, TableColumnName.MemberOrder));
			sql.Append(string.Format("from {0}.year ", _schema));
			OleDbCommand command = new OleDbCommand(sql.ToString(),_connection);
			OleDbDataReader reader = command.ExecuteReader();
			while (reader.Read())
			{
				// Rows with a null id or order are skipped, so IsGreaterThan does not know those
				// years; a duplicate id makes Add throw.
				if (!(reader[TableColumnName.MemberId] ==System.DBNull.Value)
					&& !(reader[TableColumnName.MemberOrder]==System.DBNull.Value))
				{
					_yearInfo.Add(Convert.ToInt32(reader[TableColumnName.MemberId]),
						Convert.ToInt32(reader[TableColumnName.MemberOrder]));
				}
			}
			reader.Close();
			command.Dispose();
		}
		public bool IsGreaterThan(int yearId1, int yearId2)
		{
			if (!(_yearInfo.Contains(yearId1) && _yearInfo.Contains(yearId2)))
			{
				throw new System.ArgumentException("The yearId specified doesn't exist in the year table");
			}
			// Example: id 7 with order 2 and id 3 with order 5 give false for (7, 3); equal orders
			// also give false.
			if ((int)_yearInfo[yearId1] > (int)_yearInfo[yearId2])
			{
				return true;
			}
			return false;
		}
	}
}
