/*
 * Abstract base for OLAP client helpers. It stores a database name and declares two operations,
 * which subclasses implement: applying a list of member edits to a dimension, and reading a
 * dimension's type.
 */
using System.Data.OleDb;
using System.Collections.Generic;

using Ixritra.PM.Diagnostics;

using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using Ixritra.PM.Database.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// OlapClientTools.
	/// </summary>
	abstract class OlapClientTools
	{
		#region private fields

		private string _databaseName;
		
		#endregion private fields

		#region public properties

		public string DatabaseName
		{
			get
			{
				return _databaseName;
			}
			set
			{
				_databaseName = value;
			}
		}

		#endregion public properties

		#region public methods

		public abstract void ModifyStructure(string cubeName, string dimensionName, List<ModifyMemberData> modifyMemberList);
		public abstract DimensionTypeEnum GetDimensionType(string cubeName, string dimensionName);

		#endregion public methods
	}
}
