using System;
using System.Data;
using System.Text;

namespace AlnoLix.ServerLibrary
{
    //*************************************************************
    /// <summary>
    ///     Convert a dataStructure.
    /// </summary>
    //*************************************************************
    internal sealed class ConvertDataStructure
    {
        #region Private Constructor
        private ConvertDataStructure() { }
        #endregion

        #region internal Static Methode

        //*************************************************************
        /// <summary>
        ///     Converts data in a string.
        /// </summary>
        /// <param name="dr">
        ///	    	The DataRow to convert.
        /// </param>
        //*************************************************************
        internal static String DataRowToString(DataRow dr)
        {
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < dr.Table.Columns.Count; i++)
            {

                String ColumnName = dr.Table.Columns[i].ColumnName.ToUpper();

                // The Stamp columns are skipped, compared without case, so the list holds one
                // value fewer for each of them present.
                if (ColumnName != "StampStatus".ToUpper() && ColumnName != "StampActor".ToUpper() && ColumnName != "StampTime".ToUpper())
                {
                    if (str.Length > 0)
                        str.Append(",");

                    // DBNull values become the SQL keyword NULL, unquoted.
                    if (dr[i].GetType().ToString() == "System.DBNull")
                        str.Append("NULL");
                    else
                    {
                        String type = dr.Table.Columns[i].DataType.ToString();
                        switch (type)
                        {
                            case "System.Guid":
                                //Datentyp Guid
                                str.Append("'");
                                // Guids are written in upper case inside quotes.
                                str.Append(dr[i].ToString().ToUpper());
                                str.Append("'");
                                break;
                            case "System.String":
                                //Datentyp String
                                str.Append("'");
                                // Embedded quotes are doubled, e.g. O'Neil becomes 'O''Neil'.
                                str.Append(DoubleSingleQuote(dr[i].ToString()));
                                str.Append("'");
                                break;

                            case "System.Boolean":
                                //Datentyp Boolean
                                if ((Boolean)dr[i] == true)
                                    str.Append("'1'");
                                else
                                    str.Append("'0'");
                                break;
                            case "System.Byte[]":
                                //Datentyp Byte()
                                str.Append("'");
                                // For a byte array ToString gives the type name "System.Byte[]",
                                // not its contents.
                                str.Append(dr[i].ToString());
                                str.Append("'");
                                break;

                            default:
                                //alle restlichen Datentypen 
                            str.Append(dr[i].ToString());
                                break;
                        }
                    }
                }
            }
            return (str.ToString());

        }	//		DataRowToString()
        #endregion
        #region Routines

        /// <summary>
        /// Doubles each single quote for a SQL string literal; throws on null.
        /// </summary>
        internal static string DoubleSingleQuote(string Param)
        {
            return Param.Replace("'", "''");
        }
        #endregion //Routines
    }//internal sealed class ConvertDataStructure
    //*************************************************************

}
