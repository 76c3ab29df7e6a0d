using System;

namespace AlnoLix.ServerLibrary
{
	//
	// Definition of class that contains static helpfunctions for converting data structure into other structures.
	//
	internal sealed class ConvertDataStructure
	{
		//
		// Constructor.
		//
		private ConvertDataStructure ()
		{
		}
		//
		// Convert a datarow into a string, dataitems are seperated with comma (,).
		// The values will be converted based on the datatype of the column. 
		//
		internal static string DataRowToString(System.Data.DataRow dr) 
		{
			System.Text.StringBuilder sItems = new System.Text.StringBuilder();

			for (int i = 0; i < dr.Table.Columns.Count; i++)
			{
				// Names are compared upper-cased, so the stamp status, actor and time columns are
				// skipped whatever their case.
				string sColumn = dr.Table.Columns[i].ColumnName.ToUpper();

				//
				// Ignore these fields.
				//
				if ((sColumn != "StampStatus".ToUpper()) &&
					 (sColumn != "StampActor".ToUpper()) &&
					 (sColumn != Definition.NameStampTime.ToUpper()))
				{
					// A comma goes before every item but the first. A table with no columns, or
					// only stamp columns, yields an empty string.
					if (sItems.Length > 0)
					{
						sItems.Append(",");
					}
					// DBNull is written as unquoted NULL, whatever the column type.
					if (dr[i].GetType().ToString() == "System.DBNull")
					{
						sItems.Append("NULL");
					}
					else
					{
						switch (dr.Table.Columns[i].DataType.ToString())
						{
							case "System.Guid":
								sItems.Append("'");
								// always put a Quid in uppercase
								sItems.Append(dr[i].ToString().ToUpper());
								sItems.Append("'");
								break;
						
							case "System.String": 
								sItems.Append("'");
								// Embedded quotes are doubled so the literal stays intact, e.g.
								// O'Brien becomes 'O''Brien'.
								sItems.Append(ConvertDataStructure.DoubleSingleQuote (dr[i].ToString()));
								sItems.Append("'");
								break;

							case "System.Boolean":
								// Booleans are written as the quoted bit values '1' or '0'.
								if ((bool)dr[i] == true)
								{
									sItems.Append("'1'");	// always to a bit
								}
								else
								{
									sItems.Append("'0'");	// always to a bit
								}
								break;

							case "System.Byte[]":
								sItems.Append("'");
								sItems.Append(dr[i].ToString ());
								sItems.Append("'");
								break;

							default :
								// Other types, such as numbers and dates, use their default
								// ToString form without quotes.
								sItems.Append(dr[i].ToString());
								break;
						}
					}
				}
			}
			return sItems.ToString();
		}
		//
		// Extend all single quotes within an argument with an extra quote.
		//
		internal static string DoubleSingleQuote(string param)
		{
			// A null argument throws here.
			string sFound = param.Replace("'", "''");
			return sFound;
		}
	}
}
