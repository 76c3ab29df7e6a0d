/*
 * Applies member edits to a dimension by writing SQL directly against its relational member table.
 * ModifyStructure finds the member table in DIMENSIONS. For each ModifyMemberData, CreateSQL then
 * builds one INSERT, one UPDATE or one parent-changing UPDATE, resolving each member property to a
 * column name and type through ATTRIBUTE_DEFS. Values go into the SQL text with strings
 * quote-escaped and integers parsed and reprinted, and each statement runs through the
 * GenericDatabase passed to the constructor.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Ixritra.PM.Diagnostics;
using Ixritra.PM.Database.Generic;
using Microsoft.AnalysisServices.AdomdClient;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// OlapClientToolsAS2005.
	/// </summary>
	class OlapClientToolsAS2005: OlapClientTools
	{
		#region constants

		private const string InsertMemberSQL = "INSERT INTO {0} ({1}) VALUES ({2})";
		private const string UpdateMemberSQL = "UPDATE {0} SET {1} WHERE MEM_ID={2}";
		private const string MoveMemberSQL = "UPDATE {0} SET MEM_PID={1} WHERE MEM_ID={2}";

		private const string QueryDimTableSQL = "SELECT * FROM DIMENSIONS WHERE DIM_NAME='{0}'";
		private const string QueryAttributeDefsTableSQL = "SELECT * FROM ATTRIBUTE_DEFS";

		private const string IntColumnType = "INT";
		private const string VarcharColumnType = "VARCHAR";

		#endregion constants

		#region private fields

		private GenericDatabase _sqlDatabase;

		#endregion private fields

		#region constructor(s)

		public OlapClientToolsAS2005(GenericDatabase sqlDatabase)
		{
			
			// Try to cast the sql connection to a generic database.
			if (sqlDatabase == null)
			{
				throw new InvalidOperationException("Unable to use the sql connection object as a GenericDatabase object.");
			}
			_sqlDatabase = (GenericDatabase) sqlDatabase;
		}

		#endregion constructor(s)

		#region public methods

		/// <summary>
		/// Takes DIM_TABLE from the first DIMENSIONS row whose DIM_NAME matches; cubeName is
		/// checked but not otherwise used. An empty list runs only this lookup query.
		/// </summary>
		public override void ModifyStructure(string cubeName, string dimensionName, List<ModifyMemberData> modifyMemberList)
		{
			#region parameter checks

			if (string.IsNullOrEmpty(cubeName))
			{
				throw new ArgumentNullException("cubeName", "You must specify the cube name.");
			}
			if (string.IsNullOrEmpty(dimensionName))
			{
				throw new ArgumentNullException("dimensionName", "You must specify the dimension name.");
			}
			if (modifyMemberList == null)
			{
				throw new ArgumentNullException("modifyMemberList", "You must specify the modification data.");
			}

			#endregion parameter checks

			string sql = string.Empty;
			try
			{
				// Get the member table name.
				DataTable dimensionTable = _sqlDatabase.GetTable(string.Format(QueryDimTableSQL, EscapeSpecialCharacters(dimensionName)));
				string memberTable = dimensionTable.Rows[0]["DIM_TABLE"].ToString();

				// Create and execute the SQL sctatemnt.
				foreach (ModifyMemberData modMemberData in modifyMemberList)
				{
					sql = CreateSQL(memberTable, modMemberData);
					_sqlDatabase.ExecuteNonQuery(sql);
				}
			}
			catch (Exception exception)
			{
				// sql holds the last statement built, or is empty if the failure came before any
				// statement was built.
				TraceFormat.Exception("Error occurred while modifying the structure. sql=[" + sql + "]", exception);
				throw;
			}
		}

        public override DimensionTypeEnum GetDimensionType(string cubeName, string dimensionName)
        {
			// This implementation always throws NotSupportedException.
			throw new NotSupportedException("Getting the dimension type is not supported.");
        }


		#endregion public methods
		#region private methods

		/// <summary>
		/// Properties are resolved for every action, including Move, which does not use them.
		/// Example: Add with MemberID "5", MemberName "O'Neil", MemberParentID "1" and one VARCHAR
		/// property mapped to column C1 with value "A" gives INSERT INTO T (MEM_ID, MEM_NAME,
		/// MEM_PID, C1) VALUES (5, 'O''Neil', 1, 'A').
		/// </summary>
		private string CreateSQL(string tableName, ModifyMemberData modifyMemberData)
		{
			#region parameter checks

			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException("tableName", "You must specify the member table name.");
			}
			if (modifyMemberData == null)
			{
				throw new ArgumentNullException("modifyMemberData", "You must specify the modification data.");
			}

			#endregion parameter checks

			// Get the property info for the member. 
			List<PropertyInfo> propertyInfoList = GetPropertiesInfo(modifyMemberData);

			string sql = string.Empty;
			string insertMemberProperties;
			string insertMemberPropertyValues;
			string updatedProperties;
			switch (modifyMemberData.EditAction)
			{
				case EditAction.Add:
					insertMemberProperties = "MEM_ID, MEM_NAME, MEM_PID";
					insertMemberPropertyValues = FormatIntegerValue(modifyMemberData.MemberID) + ", '" + EscapeSpecialCharacters(modifyMemberData.MemberName) + "', " + FormatIntegerValue(modifyMemberData.MemberParentID);
					foreach (PropertyInfo propInfo in propertyInfoList)
					{
						insertMemberProperties += ", " + propInfo.ColumnName;
						// Only a column type exactly equal to INT is written unquoted. Any other
						// type, including lower-case int, is quoted as a string.
						if (propInfo.ColumnType == IntColumnType)
						{
							insertMemberPropertyValues += ", " + FormatIntegerValue(propInfo.Value);
						}
						else
						{
							insertMemberPropertyValues += ", '" + EscapeSpecialCharacters(propInfo.Value) + "'";
						}
					}
					sql = string.Format(InsertMemberSQL, tableName, insertMemberProperties, insertMemberPropertyValues);
					break;
				case EditAction.Edit:
					updatedProperties = UpdatePropertiesSQL(propertyInfoList);
					sql = string.Format(UpdateMemberSQL, tableName, updatedProperties, FormatIntegerValue(modifyMemberData.MemberID));
					break;
				case EditAction.Move:
					sql = string.Format(MoveMemberSQL, tableName, FormatIntegerValue(modifyMemberData.MemberParentID), FormatIntegerValue(modifyMemberData.MemberID));
					break;
				default:
					throw new InvalidOperationException("Unknown state [" + modifyMemberData.EditAction + "] found while attempting to create sql statement.");
			}
			return sql;
		}

		/// <summary>
		/// Builds ", [C1]=5, [C2]='x'" and then drops the first character. With an empty list the
		/// string is empty and Substring throws ArgumentOutOfRangeException, so an Edit needs at
		/// least one property.
		/// </summary>
		private string UpdatePropertiesSQL(List<PropertyInfo> propertyInfoList)
		{
			string sql = string.Empty;

			foreach (PropertyInfo propInfo in propertyInfoList)
			{
				if (propInfo.ColumnType == IntColumnType)
				{
					sql += ", [" + propInfo.ColumnName + "]=" + FormatIntegerValue(propInfo.Value);
				}
				else
				{
					sql += ", [" + propInfo.ColumnName + "]='" + EscapeSpecialCharacters(propInfo.Value) + "'";
				}
			}
			return sql.Substring(1, sql.Length-1);
		}

		private List<PropertyInfo> GetPropertiesInfo(ModifyMemberData modifyMemberData)
		{
			List<PropertyInfo> propertyInfoList = new List<PropertyInfo>();
			// Reads the whole ATTRIBUTE_DEFS table once per member and matches each property
			// against it in memory. An empty MemberProperties yields an empty list.
			DataTable attrDefsTable = _sqlDatabase.GetTable(QueryAttributeDefsTableSQL);
			IDictionaryEnumerator memberPropEnumerator = (IDictionaryEnumerator) modifyMemberData.MemberProperties.GetEnumerator();

			//Gets the property info. This includes the column name and the column type.
			//For the purpose of the testing, it always get the first attr_name because
			//the dimension name isn't available.
			while (memberPropEnumerator.MoveNext())
			{
				PropertyInfo propInfo = GetPropertyInfo(memberPropEnumerator.Key.ToString(), memberPropEnumerator.Value.ToString(), attrDefsTable);
				propertyInfoList.Add(propInfo);
			}
			return propertyInfoList;
		}

		/// <summary>
		/// Uses the first ATTRIBUTE_DEFS row whose ATTR_NAME equals the property name. When no row
		/// matches, rows[0] throws, and the error is logged and thrown again.
		/// </summary>
		private PropertyInfo GetPropertyInfo(string name, string value, DataTable attrDefsTable)
		{
			PropertyInfo info;
			info = new PropertyInfo();

			string filterExpression = "ATTR_NAME='" + name + "'";
			try
			{
				DataRow[] rows = attrDefsTable.Select(filterExpression);

				info.Name = name;
				info.Value = value;
				info.ColumnName = rows[0]["COLUMN_NAME"].ToString();
				info.ColumnType = rows[0]["COLUMN_TYPE"].ToString();
				return info;
			}
			catch (Exception exception)
			{
				TraceFormat.Error("Error occurred while attempting to get column name and type for property [" + name + "]. " + exception.Message);
				throw exception;
			}
		}

		private string EscapeSpecialCharacters(string inputString)
		{
			// Doubles each single quote so that O'Neil stays inside its SQL literal as 'O''Neil'.
			// A null input throws.
			return inputString.Replace("'", "''");
		}

		/// <summary>
		/// Trims the value, parses it as a long in invariant culture and reprints it, so " 042 "
		/// gives "42". Null, or text such as "4x", throws FormatException, so only a signed integer
		/// reaches the SQL.
		/// </summary>
		private string FormatIntegerValue(string value)
		{
			long number;
			if (value == null || !long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				throw new FormatException("The value [" + value + "] is not a valid integer.");
			}
			return number.ToString(CultureInfo.InvariantCulture);
		}

		#endregion private methods

		/// <summary>
		/// Pairs a property's name and value from the member's dictionary with the column name and
		/// type read from ATTRIBUTE_DEFS.
		/// </summary>
		public struct PropertyInfo
		{
			public string Name;
			public string Value;
			public string ColumnName;
			public string ColumnType;
		}
	}
}
