/*
 * Carries a table name and its list of data columns as plain data. Both start as null and the
 * setters neither check nor copy them, so callers share the same list instance that was assigned.
 */
using System.Collections.Generic;
using System.Security.Principal;

using Microsoft.AnalysisServices.AdomdClient;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Temporary table info for structure changes
	/// </summary>
	internal class RelationTableInfo
	{
		/// <summary>
		/// Table Name.
		/// </summary>
		private string _tableName = null;

		/// <summary>
		/// List of columns for this table.
		/// </summary>
		private List<System.Data.DataColumn> _columnList = null;

		/// <summary>
		/// The name of table.
		/// </summary>
		public string TableName
		{
			get { return this._tableName; }
			set { this._tableName = value; }
		}

		/// <summary>
		/// The list of columns for this table.
		/// </summary>
		public List<System.Data.DataColumn> ColumnList
		{
			get { return this._columnList; }
			set { this._columnList = value; }
		}
	}
}
