using System;
using System.Data;
using System.Collections;

namespace Ixritra.PM.Database.Generic
{
	public static class DataHelper
	{
		/// <summary>
		/// Selects a specified Distinct Column from a DataTable.
		/// </summary>
		/// <param name="sourceTable">The source table.</param>
		/// <param name="columnName">Name of the column.</param>
		public static DataTable SelectDistinct(DataTable sourceTable, string columnName)
		{
			ArrayList custRows = new ArrayList(sourceTable.Rows.Count);
			// Copy then Clear keeps the schema of the source but drops its rows.
			DataTable dtResult = sourceTable.Copy();
			dtResult.Clear();

			// Generate a list of distinct values
			foreach (DataRow dr in sourceTable.Rows)
			{
				if(!custRows.Contains(dr[columnName]))
				{
					dtResult.ImportRow(dr);

					// Save for compares from now on 
					custRows.Add(dr[columnName]);
				}
			}
			return dtResult;
		}
	}
}
